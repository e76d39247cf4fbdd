/*
 * Inserts one scheduled-task row through the Adapter's prepared InsertCommand. Each of the 41
 * arguments is copied by position into the command's parameter collection. A missing value,
 * whether a Nullable without a value or a null string, becomes DBNull.Value, which ADO.NET uses to
 * mean SQL NULL. NAME, KIND, CONDITIONKIND, STATE and STATUS instead throw ArgumentNullException.
 * The command then runs on its connection, which is opened only when needed and closed afterwards
 * only if it was closed to begin with, so a connection the caller already holds open stays open.
 */
namespace cor_runtime_syrenix.application.data.PlatformLocalDatasetTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class BPMSCHEDULEDTASKTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Returns the integer from ExecuteNonQuery, the number of rows the statement affected.
        /// Binding is purely positional: argument N goes to Parameters[N], from PLATFORMDOMAIN_ID
        /// at 0 to PROCESSEXECUTIONNAMEPREFIX at 40. Reordering either the argument list or the
        /// command's parameters without the other would put values in the wrong columns. Nothing
        /// here reports this unless a value fails to convert or a column constraint rejects it.
        /// Because the parameter objects are reused on the shared command, each call overwrites
        /// every value the previous call left there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(
                    global::System.Nullable<long> PLATFORMDOMAIN_ID, 
                    global::System.Nullable<long> PROCESS_ID, 
                    global::System.Nullable<long> PROCESSGROUP_ID, 
                    global::System.Nullable<long> OWNERPLATFORMUSER_ID, 
                    global::System.Nullable<long> EXECUTIONINSTANCE_ID, 
                    global::System.Nullable<global::System.DateTime> CREATIONDATE, 
                    global::System.Nullable<global::System.DateTime> MODIFICATIONDATE, 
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
                    global::System.Nullable<global::System.DateTime> STARTDATE, 
                    global::System.Nullable<global::System.TimeSpan> STARTTIME, 
                    global::System.Nullable<global::System.DateTime> ENDDATE, 
                    global::System.Nullable<global::System.TimeSpan> ENDTIME, 
                    global::System.Nullable<bool> ISWHOLEDAY, 
                    global::System.Nullable<global::System.DateTime> DELTADATE, 
                    global::System.Nullable<global::System.TimeSpan> DELTATIME, 
                    global::System.Nullable<bool> ISREMINDER, 
                    string REMINDERBEFOREUNIT, 
                    global::System.Nullable<int> REMINDERBEFOREUNITNUMBER, 
                    global::System.Nullable<bool> ISPERIODICITY, 
                    string PERIODICITYUNIT, 
                    global::System.Nullable<int> PERIODICITYUNITNUMBER, 
                    string PERIODICITYWEEKDAYS, 
                    string PERIODICITYENDKIND, 
                    global::System.Nullable<int> PERIODICITYENDNUMBER, 
                    global::System.Nullable<global::System.DateTime> PERIODICITYENDDATE, 
                    global::System.Nullable<global::System.TimeSpan> PERIODICITYENDTIME, 
                    string BUSINESSCONDITION, 
                    string DEPENDANCECONDITIONKIND, 
                    global::System.Nullable<long> DEPENDANCETODOACTION_ID, 
                    global::System.Nullable<global::System.DateTime> LASTEXECUTIONDATE, 
                    string PROCESSEXECUTIONNAMEPREFIX) {
            // Nullable ID arguments use HasValue to choose the branch. For example,
            // PLATFORMDOMAIN_ID = 7 stores the boxed long 7 in Parameters[0], while a null
            // PLATFORMDOMAIN_ID stores DBNull.Value so the column is written as SQL NULL.
            if ((PLATFORMDOMAIN_ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[0].Value = ((long)(PLATFORMDOMAIN_ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((PROCESS_ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[1].Value = ((long)(PROCESS_ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            if ((PROCESSGROUP_ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[2].Value = ((long)(PROCESSGROUP_ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            if ((OWNERPLATFORMUSER_ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[3].Value = ((long)(OWNERPLATFORMUSER_ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            if ((EXECUTIONINSTANCE_ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[4].Value = ((long)(EXECUTIONINSTANCE_ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            // Timestamps are bound as DateTime exactly as given; no time-zone or precision
            // adjustment is done here.
            if ((CREATIONDATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[5].Value = ((System.DateTime)(CREATIONDATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            if ((MODIFICATIONDATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[6].Value = ((System.DateTime)(MODIFICATIONDATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            // Optional strings are tested against null rather than HasValue. An empty string "" is
            // not null, so it is stored as an empty string and not as NULL; only a real null
            // reference becomes DBNull.Value.
            if ((BOID == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(BOID));
            }
            // NAME is required. A null throws before any database work, but Parameters[0] through
            // [7] already hold this call's values on the shared command. They stay there until the
            // next call overwrites them.
            if ((NAME == null)) {
                throw new global::System.ArgumentNullException("NAME");
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((string)(NAME));
            }
            if ((DESCRIPTION == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(DESCRIPTION));
            }
            // KIND is required in the same way as NAME; a null throws here and nothing is sent to
            // the database.
            if ((KIND == null)) {
                throw new global::System.ArgumentNullException("KIND");
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((string)(KIND));
            }
            // CONDITIONKIND is required; null throws ArgumentNullException, with parameters 0
            // through 10 already assigned.
            if ((CONDITIONKIND == null)) {
                throw new global::System.ArgumentNullException("CONDITIONKIND");
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((string)(CONDITIONKIND));
            }
            // STATE is required; null throws before parameter 12 is touched.
            if ((STATE == null)) {
                throw new global::System.ArgumentNullException("STATE");
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(STATE));
            }
            // STATUS is the last required string. Every string argument after it is optional and
            // maps null to DBNull.Value.
            if ((STATUS == null)) {
                throw new global::System.ArgumentNullException("STATUS");
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((string)(STATUS));
            }
            if ((INPUTVALUES == null)) {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((string)(INPUTVALUES));
            }
            if ((CONFIGSETTINGS == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((string)(CONFIGSETTINGS));
            }
            if ((LOCATION == null)) {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((string)(LOCATION));
            }
            if ((PRIORITY == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(PRIORITY));
            }
            // Start, end, delta and periodicity-end moments each come as a separate DateTime date
            // and TimeSpan time pair. They are bound to two parameters independently, so a date
            // without a time, or the reverse, is stored as given with the missing half NULL.
            if ((STARTDATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[18].Value = ((System.DateTime)(STARTDATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((STARTTIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[19].Value = ((System.TimeSpan)(STARTTIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((ENDDATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((System.DateTime)(ENDDATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((ENDTIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((System.TimeSpan)(ENDTIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            // Flags are three-valued at this layer: true, false, or null. Null writes NULL rather
            // than false.
            if ((ISWHOLEDAY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((bool)(ISWHOLEDAY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((DELTADATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[23].Value = ((System.DateTime)(DELTADATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((DELTATIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((System.TimeSpan)(DELTATIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            // ISREMINDER, REMINDERBEFOREUNIT and REMINDERBEFOREUNITNUMBER are bound independently.
            // No check here requires the unit fields to be set when the flag is true.
            if ((ISREMINDER.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((bool)(ISREMINDER.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((REMINDERBEFOREUNIT == null)) {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((string)(REMINDERBEFOREUNIT));
            }
            // Int counts are bound as boxed int values. For example, 15 stores 15 in
            // Parameters[27], and null stores DBNull.Value.
            if ((REMINDERBEFOREUNITNUMBER.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((int)(REMINDERBEFOREUNITNUMBER.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            // The periodicity flag and its unit, number, weekdays and end fields, in parameters 28
            // to 35, are each copied as given. Their combination is not checked for consistency
            // here.
            if ((ISPERIODICITY.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((bool)(ISPERIODICITY.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((PERIODICITYUNIT == null)) {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = ((string)(PERIODICITYUNIT));
            }
            if ((PERIODICITYUNITNUMBER.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((int)(PERIODICITYUNITNUMBER.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((PERIODICITYWEEKDAYS == null)) {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = ((string)(PERIODICITYWEEKDAYS));
            }
            if ((PERIODICITYENDKIND == null)) {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = ((string)(PERIODICITYENDKIND));
            }
            // PERIODICITYENDNUMBER, PERIODICITYENDDATE and PERIODICITYENDTIME may all be supplied
            // together. All three are written, and none takes precedence at this layer.
            if ((PERIODICITYENDNUMBER.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[33].Value = ((int)(PERIODICITYENDNUMBER.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            if ((PERIODICITYENDDATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[34].Value = ((System.DateTime)(PERIODICITYENDDATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            if ((PERIODICITYENDTIME.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[35].Value = ((System.TimeSpan)(PERIODICITYENDTIME.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            if ((BUSINESSCONDITION == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((string)(BUSINESSCONDITION));
            }
            if ((DEPENDANCECONDITIONKIND == null)) {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = ((string)(DEPENDANCECONDITIONKIND));
            }
            // DEPENDANCETODOACTION_ID follows the same long-or-NULL rule as the other ID
            // arguments.
            if ((DEPENDANCETODOACTION_ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[38].Value = ((long)(DEPENDANCETODOACTION_ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            if ((LASTEXECUTIONDATE.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[39].Value = ((System.DateTime)(LASTEXECUTIONDATE.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            // Index 40 is the highest used, so the InsertCommand must hold at least 41 parameters.
            // A shorter collection makes the indexer throw at the first missing position.
            if ((PROCESSEXECUTIONNAMEPREFIX == null)) {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = ((string)(PROCESSEXECUTIONNAMEPREFIX));
            }
            // The state is captured before any Open call, so the finally block can tell whether
            // this method or the caller opened the connection.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            // ConnectionState is a flags enumeration, so the Open bit is masked out instead of
            // testing for equality. An already open connection that also carries another flag,
            // such as Executing or Fetching, is not opened a second time.
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Opening here is only done when the Open bit is clear. Connection failures
                // surface as exceptions from this call, before the try block, so nothing needs
                // closing in that case.
                this.Adapter.InsertCommand.Connection.Open();
            }
            global::System.Int32 returnValue;
            try {
                // ExecuteNonQuery runs the INSERT and gives the affected-row count. Any database
                // exception propagates to the caller after the finally block has run.
                returnValue = ((int)(this.Adapter.InsertCommand.ExecuteNonQuery()));
            }
            finally {
                // The connection is closed only when it was exactly Closed on entry. A connection
                // the caller opened is left open for further commands in the same unit of work,
                // and this also holds when the insert throws.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            // The value is the row count reported by the provider, not the identity or key of the
            // new row.
            return returnValue;
        }
    }
}
