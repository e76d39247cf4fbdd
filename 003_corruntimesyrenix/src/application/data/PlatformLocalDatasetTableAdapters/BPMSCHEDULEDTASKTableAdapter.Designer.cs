namespace cor_runtime_syrenix.application.data.PlatformLocalDatasetTableAdapters
{


	public partial class BPMSCHEDULEDTASKTableAdapter : global::System.ComponentModel.Component {
		
		private global::System.Data.OleDb.OleDbDataAdapter _adapter;
		
		private global::System.Data.OleDb.OleDbConnection _connection;
		
		// The columns in the order of the Insert and Update values, with their OLE DB types.
		private static readonly global::System.Tuple<string, global::System.Data.OleDb.OleDbType>[] _columns = {
			global::System.Tuple.Create("PLATFORMDOMAIN_ID", global::System.Data.OleDb.OleDbType.BigInt),
			global::System.Tuple.Create("PROCESS_ID", global::System.Data.OleDb.OleDbType.BigInt),
			global::System.Tuple.Create("PROCESSGROUP_ID", global::System.Data.OleDb.OleDbType.BigInt),
			global::System.Tuple.Create("OWNERPLATFORMUSER_ID", global::System.Data.OleDb.OleDbType.BigInt),
			global::System.Tuple.Create("EXECUTIONINSTANCE_ID", global::System.Data.OleDb.OleDbType.BigInt),
			global::System.Tuple.Create("CREATIONDATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("MODIFICATIONDATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("BOID", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("NAME", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("DESCRIPTION", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("KIND", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("CONDITIONKIND", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("STATE", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("STATUS", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("INPUTVALUES", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("CONFIGSETTINGS", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("LOCATION", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("PRIORITY", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("STARTDATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("STARTTIME", global::System.Data.OleDb.OleDbType.DBTime),
			global::System.Tuple.Create("ENDDATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("ENDTIME", global::System.Data.OleDb.OleDbType.DBTime),
			global::System.Tuple.Create("ISWHOLEDAY", global::System.Data.OleDb.OleDbType.Boolean),
			global::System.Tuple.Create("DELTADATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("DELTATIME", global::System.Data.OleDb.OleDbType.DBTime),
			global::System.Tuple.Create("ISREMINDER", global::System.Data.OleDb.OleDbType.Boolean),
			global::System.Tuple.Create("REMINDERBEFOREUNIT", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("REMINDERBEFOREUNITNUMBER", global::System.Data.OleDb.OleDbType.Integer),
			global::System.Tuple.Create("ISPERIODICITY", global::System.Data.OleDb.OleDbType.Boolean),
			global::System.Tuple.Create("PERIODICITYUNIT", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("PERIODICITYUNITNUMBER", global::System.Data.OleDb.OleDbType.Integer),
			global::System.Tuple.Create("PERIODICITYWEEKDAYS", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("PERIODICITYENDKIND", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("PERIODICITYENDNUMBER", global::System.Data.OleDb.OleDbType.Integer),
			global::System.Tuple.Create("PERIODICITYENDDATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("PERIODICITYENDTIME", global::System.Data.OleDb.OleDbType.DBTime),
			global::System.Tuple.Create("BUSINESSCONDITION", global::System.Data.OleDb.OleDbType.LongVarWChar),
			global::System.Tuple.Create("DEPENDANCECONDITIONKIND", global::System.Data.OleDb.OleDbType.VarWChar),
			global::System.Tuple.Create("DEPENDANCETODOACTION_ID", global::System.Data.OleDb.OleDbType.BigInt),
			global::System.Tuple.Create("LASTEXECUTIONDATE", global::System.Data.OleDb.OleDbType.DBTimeStamp),
			global::System.Tuple.Create("PROCESSEXECUTIONNAMEPREFIX", global::System.Data.OleDb.OleDbType.LongVarWChar),
		};
		
		// The originals Update compares: every column but the long texts. The required ones have no IsNull flag.
		private static readonly string[] _requiredColumns = { "KIND", "CONDITIONKIND", "STATE", "STATUS" };
		
		protected internal global::System.Data.OleDb.OleDbDataAdapter Adapter {
			get {
				if ((this._adapter == null)) {
					this.InitAdapter();
				}
				return this._adapter;
			}
		}
		
		/// <summary>
		/// The local platform database, set by the caller (there are no connection settings).
		/// </summary>
		public global::System.Data.OleDb.OleDbConnection Connection {
			get {
				return this._connection;
			}
			set {
				this._connection = value;
				if ((this._adapter != null)) {
					this._adapter.InsertCommand.Connection = value;
					this._adapter.UpdateCommand.Connection = value;
				}
			}
		}
		
		/// <summary>
		/// The INSERT and the UPDATE (concurrency checked, then the row read again by ID), their values
		/// as "?" parameters in the order of the method parameters.
		/// </summary>
		private void InitAdapter() {
			global::System.Collections.Generic.List<string> names = new global::System.Collections.Generic.List<string>();
			global::System.Collections.Generic.List<string> conditions = new global::System.Collections.Generic.List<string>();
			this._adapter = new global::System.Data.OleDb.OleDbDataAdapter();
			this._adapter.InsertCommand = new global::System.Data.OleDb.OleDbCommand(null, this.Connection);
			this._adapter.UpdateCommand = new global::System.Data.OleDb.OleDbCommand(null, this.Connection);
			foreach (global::System.Tuple<string, global::System.Data.OleDb.OleDbType> column in _columns) {
				names.Add(column.Item1);
				this._adapter.InsertCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter(column.Item1, column.Item2));
				this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter(column.Item1, column.Item2));
			}
			this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Original_ID", global::System.Data.OleDb.OleDbType.BigInt));
			conditions.Add("(ID = ?)");
			foreach (global::System.Tuple<string, global::System.Data.OleDb.OleDbType> column in _columns) {
				if ((column.Item2 == global::System.Data.OleDb.OleDbType.LongVarWChar)) {
					continue;
				}
				if ((global::System.Array.IndexOf(_requiredColumns, column.Item1) >= 0)) {
					conditions.Add("(" + column.Item1 + " = ?)");
				}
				else {
					this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("IsNull_" + column.Item1, global::System.Data.OleDb.OleDbType.Integer));
					conditions.Add("((? = 1 AND " + column.Item1 + " IS NULL) OR (" + column.Item1 + " = ?))");
				}
				this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("Original_" + column.Item1, column.Item2));
			}
			this._adapter.UpdateCommand.Parameters.Add(new global::System.Data.OleDb.OleDbParameter("ID", global::System.Data.OleDb.OleDbType.BigInt));
			this._adapter.InsertCommand.CommandText = "INSERT INTO BPMSCHEDULEDTASK (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.ConvertAll(n => "?")) + ")";
			this._adapter.UpdateCommand.CommandText = "UPDATE BPMSCHEDULEDTASK SET " + string.Join(", ", names.ConvertAll(n => n + " = ?")) + " WHERE (" + string.Join(" AND ", conditions) + "); SELECT ID, " + string.Join(", ", names) + " FROM BPMSCHEDULEDTASK WHERE (ID = ?)";
		}
		
		// BPMSCHEDULEDTASK
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
		public virtual int Update(
                    System.Nullable<long> PLATFORMDOMAIN_ID, 
                    System.Nullable<long> PROCESS_ID, 
                    System.Nullable<long> PROCESSGROUP_ID, 
                    System.Nullable<long> OWNERPLATFORMUSER_ID, 
                    System.Nullable<long> EXECUTIONINSTANCE_ID, 
                    System.Nullable<System.DateTime> CREATIONDATE, 
                    System.Nullable<System.DateTime> MODIFICATIONDATE, 
                    string BOID, 
                    string NAME, 
                    string DESCRIPTION, 
                    string KIND, 
                    string CONDITIONKIND, 
                    string STATE, 
                    string STATUS, 
                    string INPUTVALUES, 
                    string CONFIGSETTINGS, 
                    string LOCATION, 
                    string PRIORITY, 
                    System.Nullable<System.DateTime> STARTDATE, 
                    System.Nullable<global::System.TimeSpan> STARTTIME, 
                    System.Nullable<System.DateTime> ENDDATE, 
                    System.Nullable<global::System.TimeSpan> ENDTIME, 
                    System.Nullable<bool> ISWHOLEDAY, 
                    System.Nullable<System.DateTime> DELTADATE, 
                    System.Nullable<global::System.TimeSpan> DELTATIME, 
                    System.Nullable<bool> ISREMINDER, 
                    string REMINDERBEFOREUNIT, 
                    System.Nullable<int> REMINDERBEFOREUNITNUMBER, 
                    System.Nullable<bool> ISPERIODICITY, 
                    string PERIODICITYUNIT, 
                    System.Nullable<int> PERIODICITYUNITNUMBER, 
                    string PERIODICITYWEEKDAYS, 
                    string PERIODICITYENDKIND, 
                    System.Nullable<int> PERIODICITYENDNUMBER, 
                    System.Nullable<System.DateTime> PERIODICITYENDDATE, 
                    System.Nullable<global::System.TimeSpan> PERIODICITYENDTIME, 
                    string BUSINESSCONDITION, 
                    string DEPENDANCECONDITIONKIND, 
                    System.Nullable<long> DEPENDANCETODOACTION_ID, 
                    System.Nullable<System.DateTime> LASTEXECUTIONDATE, 
                    string PROCESSEXECUTIONNAMEPREFIX , 
                    long Original_ID , 
                    System.Nullable<long> Original_PLATFORMDOMAIN_ID , 
                    System.Nullable<long> Original_PROCESS_ID , 
                    System.Nullable<long> Original_PROCESSGROUP_ID , 
                    System.Nullable<long> Original_OWNERPLATFORMUSER_ID , 
                    System.Nullable<long> Original_EXECUTIONINSTANCE_ID , 
                    System.Nullable<System.DateTime> Original_CREATIONDATE , 
                    System.Nullable<System.DateTime> Original_MODIFICATIONDATE , 
                    string Original_KIND , 
                    string Original_CONDITIONKIND , 
                    string Original_STATE , 
                    string Original_STATUS , 
                    System.Nullable<System.DateTime> Original_STARTDATE , 
                    System.Nullable<global::System.TimeSpan> Original_STARTTIME , 
                    System.Nullable<System.DateTime> Original_ENDDATE , 
                    System.Nullable<global::System.TimeSpan> Original_ENDTIME , 
                    System.Nullable<bool> Original_ISWHOLEDAY , 
                    System.Nullable<System.DateTime> Original_DELTADATE , 
                    System.Nullable<global::System.TimeSpan> Original_DELTATIME , 
                    System.Nullable<bool> Original_ISREMINDER , 
                    string Original_REMINDERBEFOREUNIT , 
                    System.Nullable<int> Original_REMINDERBEFOREUNITNUMBER , 
                    System.Nullable<bool> Original_ISPERIODICITY , 
                    string Original_PERIODICITYUNIT , 
                    System.Nullable<int> Original_PERIODICITYUNITNUMBER , 
                    string Original_PERIODICITYWEEKDAYS , 
                    string Original_PERIODICITYENDKIND , 
                    System.Nullable<int> Original_PERIODICITYENDNUMBER , 
                    System.Nullable<System.DateTime> Original_PERIODICITYENDDATE , 
                    System.Nullable<global::System.TimeSpan> Original_PERIODICITYENDTIME , 
                    string Original_DEPENDANCECONDITIONKIND , 
                    System.Nullable<long> Original_DEPENDANCETODOACTION_ID , 
                    System.Nullable<System.DateTime> Original_LASTEXECUTIONDATE , 
                    long ID) {
			if ((PLATFORMDOMAIN_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[0].Value = ((long)(PLATFORMDOMAIN_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[0].Value = global::System.DBNull.Value;
			}
			if ((PROCESS_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[1].Value = ((long)(PROCESS_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[1].Value = global::System.DBNull.Value;
			}
			if ((PROCESSGROUP_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[2].Value = ((long)(PROCESSGROUP_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[2].Value = global::System.DBNull.Value;
			}
			if ((OWNERPLATFORMUSER_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[3].Value = ((long)(OWNERPLATFORMUSER_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[3].Value = global::System.DBNull.Value;
			}
			if ((EXECUTIONINSTANCE_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[4].Value = ((long)(EXECUTIONINSTANCE_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[4].Value = global::System.DBNull.Value;
			}
			if ((CREATIONDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[5].Value = ((System.DateTime)(CREATIONDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[5].Value = global::System.DBNull.Value;
			}
			if ((MODIFICATIONDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[6].Value = ((System.DateTime)(MODIFICATIONDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[6].Value = global::System.DBNull.Value;
			}
			if ((BOID == null)) {
				this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[7].Value = ((string)(BOID));
			}
			if ((NAME == null)) {
				throw new global::System.ArgumentNullException("NAME");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[8].Value = ((string)(NAME));
			}
			if ((DESCRIPTION == null)) {
				this.Adapter.UpdateCommand.Parameters[9].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[9].Value = ((string)(DESCRIPTION));
			}
			if ((KIND == null)) {
				throw new global::System.ArgumentNullException("KIND");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[10].Value = ((string)(KIND));
			}
			if ((CONDITIONKIND == null)) {
				throw new global::System.ArgumentNullException("CONDITIONKIND");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[11].Value = ((string)(CONDITIONKIND));
			}
			if ((STATE == null)) {
				throw new global::System.ArgumentNullException("STATE");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[12].Value = ((string)(STATE));
			}
			if ((STATUS == null)) {
				throw new global::System.ArgumentNullException("STATUS");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[13].Value = ((string)(STATUS));
			}
			if ((INPUTVALUES == null)) {
				this.Adapter.UpdateCommand.Parameters[14].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[14].Value = ((string)(INPUTVALUES));
			}
			if ((CONFIGSETTINGS == null)) {
				this.Adapter.UpdateCommand.Parameters[15].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[15].Value = ((string)(CONFIGSETTINGS));
			}
			if ((LOCATION == null)) {
				this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[16].Value = ((string)(LOCATION));
			}
			if ((PRIORITY == null)) {
				this.Adapter.UpdateCommand.Parameters[17].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[17].Value = ((string)(PRIORITY));
			}
			if ((STARTDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[18].Value = ((System.DateTime)(STARTDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
			}
			if ((STARTTIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[19].Value = ((global::System.TimeSpan)(STARTTIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[19].Value = global::System.DBNull.Value;
			}
			if ((ENDDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[20].Value = ((System.DateTime)(ENDDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[20].Value = global::System.DBNull.Value;
			}
			if ((ENDTIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[21].Value = ((global::System.TimeSpan)(ENDTIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[21].Value = global::System.DBNull.Value;
			}
			if ((ISWHOLEDAY.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[22].Value = ((bool)(ISWHOLEDAY.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[22].Value = global::System.DBNull.Value;
			}
			if ((DELTADATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[23].Value = ((System.DateTime)(DELTADATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[23].Value = global::System.DBNull.Value;
			}
			if ((DELTATIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[24].Value = ((global::System.TimeSpan)(DELTATIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[24].Value = global::System.DBNull.Value;
			}
			if ((ISREMINDER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[25].Value = ((bool)(ISREMINDER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[25].Value = global::System.DBNull.Value;
			}
			if ((REMINDERBEFOREUNIT == null)) {
				this.Adapter.UpdateCommand.Parameters[26].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[26].Value = ((string)(REMINDERBEFOREUNIT));
			}
			if ((REMINDERBEFOREUNITNUMBER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[27].Value = ((int)(REMINDERBEFOREUNITNUMBER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[27].Value = global::System.DBNull.Value;
			}
			if ((ISPERIODICITY.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[28].Value = ((bool)(ISPERIODICITY.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[28].Value = global::System.DBNull.Value;
			}
			if ((PERIODICITYUNIT == null)) {
				this.Adapter.UpdateCommand.Parameters[29].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[29].Value = ((string)(PERIODICITYUNIT));
			}
			if ((PERIODICITYUNITNUMBER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[30].Value = ((int)(PERIODICITYUNITNUMBER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[30].Value = global::System.DBNull.Value;
			}
			if ((PERIODICITYWEEKDAYS == null)) {
				this.Adapter.UpdateCommand.Parameters[31].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[31].Value = ((string)(PERIODICITYWEEKDAYS));
			}
			if ((PERIODICITYENDKIND == null)) {
				this.Adapter.UpdateCommand.Parameters[32].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[32].Value = ((string)(PERIODICITYENDKIND));
			}
			if ((PERIODICITYENDNUMBER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[33].Value = ((int)(PERIODICITYENDNUMBER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[33].Value = global::System.DBNull.Value;
			}
			if ((PERIODICITYENDDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[34].Value = ((System.DateTime)(PERIODICITYENDDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[34].Value = global::System.DBNull.Value;
			}
			if ((PERIODICITYENDTIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[35].Value = ((global::System.TimeSpan)(PERIODICITYENDTIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[35].Value = global::System.DBNull.Value;
			}
			if ((BUSINESSCONDITION == null)) {
				this.Adapter.UpdateCommand.Parameters[36].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[36].Value = ((string)(BUSINESSCONDITION));
			}
			if ((DEPENDANCECONDITIONKIND == null)) {
				this.Adapter.UpdateCommand.Parameters[37].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[37].Value = ((string)(DEPENDANCECONDITIONKIND));
			}
			if ((DEPENDANCETODOACTION_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[38].Value = ((long)(DEPENDANCETODOACTION_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[38].Value = global::System.DBNull.Value;
			}
			if ((LASTEXECUTIONDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[39].Value = ((System.DateTime)(LASTEXECUTIONDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[39].Value = global::System.DBNull.Value;
			}
			if ((PROCESSEXECUTIONNAMEPREFIX == null)) {
				this.Adapter.UpdateCommand.Parameters[40].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[40].Value = ((string)(PROCESSEXECUTIONNAMEPREFIX));
			}
			this.Adapter.UpdateCommand.Parameters[41].Value = ((long)(Original_ID));
			if ((Original_PLATFORMDOMAIN_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[42].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[43].Value = ((long)(Original_PLATFORMDOMAIN_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[42].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[43].Value = global::System.DBNull.Value;
			}
			if ((Original_PROCESS_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[44].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[45].Value = ((long)(Original_PROCESS_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[44].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[45].Value = global::System.DBNull.Value;
			}
			if ((Original_PROCESSGROUP_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[46].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[47].Value = ((long)(Original_PROCESSGROUP_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[46].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[47].Value = global::System.DBNull.Value;
			}
			if ((Original_OWNERPLATFORMUSER_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[48].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[49].Value = ((long)(Original_OWNERPLATFORMUSER_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[48].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[49].Value = global::System.DBNull.Value;
			}
			if ((Original_EXECUTIONINSTANCE_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[50].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[51].Value = ((long)(Original_EXECUTIONINSTANCE_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[50].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[51].Value = global::System.DBNull.Value;
			}
			if ((Original_CREATIONDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[52].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[53].Value = ((System.DateTime)(Original_CREATIONDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[52].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[53].Value = global::System.DBNull.Value;
			}
			if ((Original_MODIFICATIONDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[54].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[55].Value = ((System.DateTime)(Original_MODIFICATIONDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[54].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[55].Value = global::System.DBNull.Value;
			}
			if ((Original_KIND == null)) {
				throw new global::System.ArgumentNullException("Original_KIND");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[56].Value = ((string)(Original_KIND));
			}
			if ((Original_CONDITIONKIND == null)) {
				throw new global::System.ArgumentNullException("Original_CONDITIONKIND");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[57].Value = ((string)(Original_CONDITIONKIND));
			}
			if ((Original_STATE == null)) {
				throw new global::System.ArgumentNullException("Original_STATE");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[58].Value = ((string)(Original_STATE));
			}
			if ((Original_STATUS == null)) {
				throw new global::System.ArgumentNullException("Original_STATUS");
			}
			else {
				this.Adapter.UpdateCommand.Parameters[59].Value = ((string)(Original_STATUS));
			}
			if ((Original_STARTDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[60].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[61].Value = ((System.DateTime)(Original_STARTDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[60].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[61].Value = global::System.DBNull.Value;
			}
			if ((Original_STARTTIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[62].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[63].Value = ((global::System.TimeSpan)(Original_STARTTIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[62].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[63].Value = global::System.DBNull.Value;
			}
			if ((Original_ENDDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[64].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[65].Value = ((System.DateTime)(Original_ENDDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[64].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[65].Value = global::System.DBNull.Value;
			}
			if ((Original_ENDTIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[66].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[67].Value = ((global::System.TimeSpan)(Original_ENDTIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[66].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[67].Value = global::System.DBNull.Value;
			}
			if ((Original_ISWHOLEDAY.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[68].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[69].Value = ((bool)(Original_ISWHOLEDAY.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[68].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[69].Value = global::System.DBNull.Value;
			}
			if ((Original_DELTADATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[70].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[71].Value = ((System.DateTime)(Original_DELTADATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[70].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[71].Value = global::System.DBNull.Value;
			}
			if ((Original_DELTATIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[72].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[73].Value = ((global::System.TimeSpan)(Original_DELTATIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[72].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[73].Value = global::System.DBNull.Value;
			}
			if ((Original_ISREMINDER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[74].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[75].Value = ((bool)(Original_ISREMINDER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[74].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[75].Value = global::System.DBNull.Value;
			}
			if ((Original_REMINDERBEFOREUNIT == null)) {
				this.Adapter.UpdateCommand.Parameters[76].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[77].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[76].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[77].Value = ((string)(Original_REMINDERBEFOREUNIT));
			}
			if ((Original_REMINDERBEFOREUNITNUMBER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[78].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[79].Value = ((int)(Original_REMINDERBEFOREUNITNUMBER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[78].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[79].Value = global::System.DBNull.Value;
			}
			if ((Original_ISPERIODICITY.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[80].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[81].Value = ((bool)(Original_ISPERIODICITY.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[80].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[81].Value = global::System.DBNull.Value;
			}
			if ((Original_PERIODICITYUNIT == null)) {
				this.Adapter.UpdateCommand.Parameters[82].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[83].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[82].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[83].Value = ((string)(Original_PERIODICITYUNIT));
			}
			if ((Original_PERIODICITYUNITNUMBER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[84].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[85].Value = ((int)(Original_PERIODICITYUNITNUMBER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[84].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[85].Value = global::System.DBNull.Value;
			}
			if ((Original_PERIODICITYWEEKDAYS == null)) {
				this.Adapter.UpdateCommand.Parameters[86].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[87].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[86].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[87].Value = ((string)(Original_PERIODICITYWEEKDAYS));
			}
			if ((Original_PERIODICITYENDKIND == null)) {
				this.Adapter.UpdateCommand.Parameters[88].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[89].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[88].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[89].Value = ((string)(Original_PERIODICITYENDKIND));
			}
			if ((Original_PERIODICITYENDNUMBER.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[90].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[91].Value = ((int)(Original_PERIODICITYENDNUMBER.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[90].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[91].Value = global::System.DBNull.Value;
			}
			if ((Original_PERIODICITYENDDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[92].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[93].Value = ((System.DateTime)(Original_PERIODICITYENDDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[92].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[93].Value = global::System.DBNull.Value;
			}
			if ((Original_PERIODICITYENDTIME.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[94].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[95].Value = ((global::System.TimeSpan)(Original_PERIODICITYENDTIME.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[94].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[95].Value = global::System.DBNull.Value;
			}
			if ((Original_DEPENDANCECONDITIONKIND == null)) {
				this.Adapter.UpdateCommand.Parameters[96].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[97].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.UpdateCommand.Parameters[96].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[97].Value = ((string)(Original_DEPENDANCECONDITIONKIND));
			}
			if ((Original_DEPENDANCETODOACTION_ID.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[98].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[99].Value = ((long)(Original_DEPENDANCETODOACTION_ID.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[98].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[99].Value = global::System.DBNull.Value;
			}
			if ((Original_LASTEXECUTIONDATE.HasValue == true)) {
				this.Adapter.UpdateCommand.Parameters[100].Value = ((object)(0));
				this.Adapter.UpdateCommand.Parameters[101].Value = ((System.DateTime)(Original_LASTEXECUTIONDATE.Value));
			}
			else {
				this.Adapter.UpdateCommand.Parameters[100].Value = ((object)(1));
				this.Adapter.UpdateCommand.Parameters[101].Value = global::System.DBNull.Value;
			}
			this.Adapter.UpdateCommand.Parameters[102].Value = ((long)(ID));
			global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
			if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
						!= global::System.Data.ConnectionState.Open)) {
				this.Adapter.UpdateCommand.Connection.Open();
			}
			int returnValue;
			try {
				returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
			}
			finally {
				if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
					this.Adapter.UpdateCommand.Connection.Close();
				}
			}
			return returnValue;
		}
	}
}
