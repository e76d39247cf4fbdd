using System;
using System.Data;

namespace cor_runtime_syrenix.application.data
{
  /// <summary>
  /// Typed DataSet of the local platform database. It holds the APPLICATIONINSTANCE table read by
  /// LocalApplicationSettings (one row per application instance).
  /// </summary>
  public partial class PlatformLocalDataset : DataSet
  {
    private APPLICATIONINSTANCEDataTable tableAPPLICATIONINSTANCE;

    public PlatformLocalDataset()
    {
      DataSetName = "PlatformLocalDataset";
      tableAPPLICATIONINSTANCE = new APPLICATIONINSTANCEDataTable();
      Tables.Add(tableAPPLICATIONINSTANCE);
    }

    public APPLICATIONINSTANCEDataTable APPLICATIONINSTANCE
    {
      get { return tableAPPLICATIONINSTANCE; }
    }

    public partial class APPLICATIONINSTANCEDataTable : TypedTableBase<APPLICATIONINSTANCERow>
    {
      private DataColumn columnID;
      private DataColumn columnNAME;
      private DataColumn columnACKPERIOD;
      private DataColumn columnEXECUTIONLEVEL;
      private DataColumn columnSTATE;
      private DataColumn columnSTATUS;
      private DataColumn columnOPTIONVALUES;

      public APPLICATIONINSTANCEDataTable()
      {
        TableName = "APPLICATIONINSTANCE";
        columnID = Columns.Add("ID", typeof(long));
        columnNAME = Columns.Add("NAME", typeof(string));
        columnACKPERIOD = Columns.Add("ACKPERIOD", typeof(TimeSpan));
        columnEXECUTIONLEVEL = Columns.Add("EXECUTIONLEVEL", typeof(string));
        columnSTATE = Columns.Add("STATE", typeof(string));
        columnSTATUS = Columns.Add("STATUS", typeof(string));
        columnOPTIONVALUES = Columns.Add("OPTIONVALUES", typeof(string));
      }

      public DataColumn IDColumn { get { return columnID; } }
      public DataColumn NAMEColumn { get { return columnNAME; } }
      public DataColumn ACKPERIODColumn { get { return columnACKPERIOD; } }
      public DataColumn EXECUTIONLEVELColumn { get { return columnEXECUTIONLEVEL; } }
      public DataColumn STATEColumn { get { return columnSTATE; } }
      public DataColumn STATUSColumn { get { return columnSTATUS; } }
      public DataColumn OPTIONVALUESColumn { get { return columnOPTIONVALUES; } }

      protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
      {
        return new APPLICATIONINSTANCERow(builder);
      }

      protected override Type GetRowType()
      {
        return typeof(APPLICATIONINSTANCERow);
      }
    }

    public partial class APPLICATIONINSTANCERow : DataRow
    {
      private APPLICATIONINSTANCEDataTable tableAPPLICATIONINSTANCE;

      internal APPLICATIONINSTANCERow(DataRowBuilder rb) : base(rb)
      {
        tableAPPLICATIONINSTANCE = (APPLICATIONINSTANCEDataTable)Table;
      }

      public long ID
      {
        get { return (long)this[tableAPPLICATIONINSTANCE.IDColumn]; }
      }

      public string NAME
      {
        get { return (string)this[tableAPPLICATIONINSTANCE.NAMEColumn]; }
      }

      public TimeSpan ACKPERIOD
      {
        get { return (TimeSpan)this[tableAPPLICATIONINSTANCE.ACKPERIODColumn]; }
      }

      public string EXECUTIONLEVEL
      {
        get { return (string)this[tableAPPLICATIONINSTANCE.EXECUTIONLEVELColumn]; }
      }

      public string STATE
      {
        get { return (string)this[tableAPPLICATIONINSTANCE.STATEColumn]; }
      }

      public string STATUS
      {
        get { return (string)this[tableAPPLICATIONINSTANCE.STATUSColumn]; }
      }

      /// <summary>
      /// Throws on a null column: test IsOPTIONVALUESNull first.
      /// </summary>
      public string OPTIONVALUES
      {
        get { return (string)this[tableAPPLICATIONINSTANCE.OPTIONVALUESColumn]; }
      }

      public bool IsOPTIONVALUESNull()
      {
        return IsNull(tableAPPLICATIONINSTANCE.OPTIONVALUESColumn);
      }
    }
  }
}
