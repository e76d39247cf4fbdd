using System;
using System.Data;

namespace cor_runtime_syrenix.application.data
{
  /// <summary>
  /// Typed DataSet of the local platform database. It holds the APPLICATIONINSTANCE table read by
  /// LocalApplicationSettings (one row per application instance) and the BPMSCHEDULEDTASK table
  /// that BPMSCHEDULEDTASKTableAdapter writes (schema: PlatformLocalDataset.sql).
  /// </summary>
  public partial class PlatformLocalDataset : DataSet
  {
    private APPLICATIONINSTANCEDataTable tableAPPLICATIONINSTANCE;
    private BPMSCHEDULEDTASKDataTable tableBPMSCHEDULEDTASK;

    public PlatformLocalDataset()
    {
      DataSetName = "PlatformLocalDataset";
      tableAPPLICATIONINSTANCE = new APPLICATIONINSTANCEDataTable();
      Tables.Add(tableAPPLICATIONINSTANCE);
      tableBPMSCHEDULEDTASK = new BPMSCHEDULEDTASKDataTable();
      Tables.Add(tableBPMSCHEDULEDTASK);
    }

    public APPLICATIONINSTANCEDataTable APPLICATIONINSTANCE
    {
      get { return tableAPPLICATIONINSTANCE; }
    }

    public BPMSCHEDULEDTASKDataTable BPMSCHEDULEDTASK
    {
      get { return tableBPMSCHEDULEDTASK; }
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

    /// <summary>
    /// The scheduled tasks: ID, then the columns in the order of the adapter's Insert values.
    /// </summary>
    public class BPMSCHEDULEDTASKDataTable : DataTable
    {
      public BPMSCHEDULEDTASKDataTable()
      {
        TableName = "BPMSCHEDULEDTASK";
        Columns.Add("ID", typeof(long));
        Columns.Add("PLATFORMDOMAIN_ID", typeof(long));
        Columns.Add("PROCESS_ID", typeof(long));
        Columns.Add("PROCESSGROUP_ID", typeof(long));
        Columns.Add("OWNERPLATFORMUSER_ID", typeof(long));
        Columns.Add("EXECUTIONINSTANCE_ID", typeof(long));
        Columns.Add("CREATIONDATE", typeof(DateTime));
        Columns.Add("MODIFICATIONDATE", typeof(DateTime));
        Columns.Add("BOID", typeof(string));
        Columns.Add("NAME", typeof(string));
        Columns.Add("DESCRIPTION", typeof(string));
        Columns.Add("KIND", typeof(string));
        Columns.Add("CONDITIONKIND", typeof(string));
        Columns.Add("STATE", typeof(string));
        Columns.Add("STATUS", typeof(string));
        Columns.Add("INPUTVALUES", typeof(string));
        Columns.Add("CONFIGSETTINGS", typeof(string));
        Columns.Add("LOCATION", typeof(string));
        Columns.Add("PRIORITY", typeof(string));
        Columns.Add("STARTDATE", typeof(DateTime));
        Columns.Add("STARTTIME", typeof(TimeSpan));
        Columns.Add("ENDDATE", typeof(DateTime));
        Columns.Add("ENDTIME", typeof(TimeSpan));
        Columns.Add("ISWHOLEDAY", typeof(bool));
        Columns.Add("DELTADATE", typeof(DateTime));
        Columns.Add("DELTATIME", typeof(TimeSpan));
        Columns.Add("ISREMINDER", typeof(bool));
        Columns.Add("REMINDERBEFOREUNIT", typeof(string));
        Columns.Add("REMINDERBEFOREUNITNUMBER", typeof(int));
        Columns.Add("ISPERIODICITY", typeof(bool));
        Columns.Add("PERIODICITYUNIT", typeof(string));
        Columns.Add("PERIODICITYUNITNUMBER", typeof(int));
        Columns.Add("PERIODICITYWEEKDAYS", typeof(string));
        Columns.Add("PERIODICITYENDKIND", typeof(string));
        Columns.Add("PERIODICITYENDNUMBER", typeof(int));
        Columns.Add("PERIODICITYENDDATE", typeof(DateTime));
        Columns.Add("PERIODICITYENDTIME", typeof(TimeSpan));
        Columns.Add("BUSINESSCONDITION", typeof(string));
        Columns.Add("DEPENDANCECONDITIONKIND", typeof(string));
        Columns.Add("DEPENDANCETODOACTION_ID", typeof(long));
        Columns.Add("LASTEXECUTIONDATE", typeof(DateTime));
        Columns.Add("PROCESSEXECUTIONNAMEPREFIX", typeof(string));
      }
    }
  }
}
