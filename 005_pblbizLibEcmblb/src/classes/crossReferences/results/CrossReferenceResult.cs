/*
 * Holds the outcome of a cross reference: the columns to show from the source and destination
 * sides, and source rows sorted into found, not-found and to-be-defined lists. Each found row also
 * carries its estimated destination rows. The object round-trips through XmlSerializer: SaveXml
 * writes it, creating the folder if needed, and Load reads it back and logs any failure to a task
 * log. Export writes a tab-separated text report with counts and percentages, a header of shown
 * column names and one line per source row, filtered by the kind chosen. SaveXml and Export report
 * failure by returning false rather than throwing.
 */
using raldelio.system.tracking;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace pbl_bizLibEcm_blb.classes.crossReferences.results
{
    [XmlRoot(ElementName = ("crossReferenceResult"), IsNullable = false, Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    [XmlType("CrossReferenceResult", Namespace = ("http://www.w3.org/2001/galdevio.xsd"))]
    public class CrossReferenceResult
    {
        #region Enum

        /// <summary>
        /// Chooses which row lists Export writes. Full writes all three lists, OnlyFoundItems
        /// writes found rows only, and OnlyNotFoundItems writes the to-be-defined rows followed by
        /// the not-found rows.
        /// </summary>
        public enum ExportationKind
        {
            Full = 0,
            OnlyFoundItems = 1,
            OnlyNotFoundItems = 2
        }

        #endregion

        #region Members

        /// <summary>
        /// The shown-field lists start null. Export walks both of them, so they must be set before
        /// export, or export returns false.
        /// </summary>
        private List<TableColumnReference> mSourceShowedFields;
        private List<TableColumnReference> mDestinationShowedFields;
        private List<TableRowCrossReference> mFoundCrossReferences;
        private List<TableRowCrossReference> mNotFoundCrossReferences;
        private List<TableRowCrossReference> mToBeDefinedCrossReferences;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts the three row lists empty so counting and iterating them works on a fresh result;
        /// the shown-field lists stay null.
        /// </summary>
        public CrossReferenceResult()
        {
            do
            {
                FoundCrossReferences = new List<TableRowCrossReference>();
                NotFoundCrossReferences = new List<TableRowCrossReference>();
            } while (false);
            ToBeDefinedCrossReferences = new List<TableRowCrossReference>();
        }

        #endregion

        #region Accessors

        [XmlArray("sourceShowedFields")]
        [XmlArrayItem("sourceShowedField")]
        public List<TableColumnReference> SourceShowedFields
        {
            get { return mSourceShowedFields; }
            set { mSourceShowedFields = value; }
        }


        [XmlArray("destinationShowedFields")]
        [XmlArrayItem("destinationShowedField")]
        public List<TableColumnReference> DestinationShowedFields
        {
            get { return mDestinationShowedFields; }
            set { mDestinationShowedFields = value; }
        }

        [XmlArrayItem("foundCrossReference")]
        [XmlArray("foundCrossReferences")]
        public List<TableRowCrossReference> FoundCrossReferences
        {
            get { return mFoundCrossReferences; }
            set { mFoundCrossReferences = value; }
        }

        [XmlArray("notFoundCrossReferences")]
        [XmlArrayItem("notFoundCrossReference")]
        public List<TableRowCrossReference> NotFoundCrossReferences
        {
            get { return mNotFoundCrossReferences; }
            set { mNotFoundCrossReferences = value; }
        }

        [XmlArray("toBeDefinedCrossReferences")]
        [XmlArrayItem("toBeDefinedCrossReference")]
        public List<TableRowCrossReference> ToBeDefinedCrossReferences
        {
            get { return mToBeDefinedCrossReferences; }
            set { mToBeDefinedCrossReferences = value; }
        }

        /// <summary>
        /// Returns true only when serialization completes; any exception gives false. The
        /// StreamWriter overwrites an existing file and is closed in the finally block either way.
        /// </summary>
        public bool SaveXml(string aFilePath)
        {
            bool retVal = false;
            StreamWriter
            streamWriter = null;

            try
            {
                // A bare file name has no folder to create: the file goes to the current folder.
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(aFilePath)) && !Directory.Exists(Path.GetDirectoryName(aFilePath))) Directory.CreateDirectory(Path.GetDirectoryName(aFilePath));
                XmlSerializer xmlSerializer = new XmlSerializer(GetType());

                streamWriter = new StreamWriter(aFilePath);
                xmlSerializer.Serialize(streamWriter, this);
                retVal = true;
            }
            catch
            {
                retVal = false;
            }
            finally { if (streamWriter != null) streamWriter.Close(); }

            return retVal;
        }

        /// <summary>
        /// Never returns null on failure: the empty result created first is returned, and the
        /// exception is logged as Critical.
        /// </summary>
        public static CrossReferenceResult Load(string aFilePath, TaskLog aLoadTaskLog)
        {
            CrossReferenceResult retVal = new CrossReferenceResult();

            // Without a caller log, failures go to a local log and the caller does not see them.
            if (aLoadTaskLog == null) aLoadTaskLog = new TaskLog();
            
            try
            {
                XDocument doc;
                // This first parse prohibits DTDs and uses no resolver, so a file that carries a
                // DTD throws here and is logged before the serializer reads the file a second
                // time.
                using (XmlReader xmlReader = XmlReader.Create(aFilePath, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    doc = XDocument.Load(xmlReader);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CrossReferenceResult));
                using (StreamReader streamReader = new StreamReader(aFilePath))
                    retVal = (CrossReferenceResult)(xmlSerializer.Deserialize(XmlReader.Create(streamReader)));
            }
            catch (Exception e)
            {
                aLoadTaskLog.AddTaskException(e, TaskResult.TaskResultCriticality.Critical, "");
            }

            return retVal;
        }

        /// <summary>
        /// Returns false on any exception, and the file may then be left partly written.
        /// File.CreateText replaces an existing file.
        /// </summary>
        public bool Export(string aFilePath, ExportationKind aExportationKind)
        {
            bool retVal = false;

            try
            {
                using (TextWriter writer = File.CreateText(aFilePath))
                {
                    string lineText;

                    // Percentages use the total of all three lists. With 3 found, 1 not found and
                    // 0 to-be-defined, the first line reads "3 found items (75%)". With no rows at
                    // all, each share is 0 / 0 and prints as NaN.
                    int countAllCrossReferences = FoundCrossReferences.Count + NotFoundCrossReferences.Count + ToBeDefinedCrossReferences.Count;

                    writer.WriteLine(FoundCrossReferences.Count.ToString() + " found items (" + Math.Round((((float)FoundCrossReferences.Count) / ((float)countAllCrossReferences) * 100), 2).ToString() + "%)");
                    writer.WriteLine(NotFoundCrossReferences.Count.ToString() + " not found items (" + Math.Round((((float)(NotFoundCrossReferences.Count)) / ((float)(countAllCrossReferences)) * 100), 2).ToString() + "%)");
                    writer.WriteLine(ToBeDefinedCrossReferences.Count.ToString() + " to be-defined items (" + Math.Round((((float)(ToBeDefinedCrossReferences.Count)) / ((float)(countAllCrossReferences)) * 100), 2).ToString() + "%)");
                    writer.WriteLine("");

                    // Header line: source column names, then destination column names, joined by
                    // tabs.
                    lineText = "";
                    foreach (TableColumnReference tableColumnReference in SourceShowedFields) lineText += (lineText == "" ? "" : "\t") + tableColumnReference.ColumnName;
                    foreach (TableColumnReference tableColumnReference in DestinationShowedFields) lineText += (lineText == "" ? "" : "\t") + tableColumnReference.ColumnName;
                    writer.WriteLine(lineText);

                    // Each found row gives one line: its source values, followed by the values of
                    // every estimated destination row, so lines can have different numbers of
                    // columns. A null destination list stops the export with false.
                    if (aExportationKind == ExportationKind.Full || aExportationKind == ExportationKind.OnlyFoundItems)
                        foreach (TableRowCrossReference foundCrossReference in FoundCrossReferences)
                        {
                            lineText = "";
                            foreach (TableColumnReference_Valued tableColumnValue in foundCrossReference.SourceTableRowReference.RowShowedColumns) lineText += (lineText == "" ? "" : "\t") + tableColumnValue.Value;
                            foreach (TableRowReference_Estimated tableRowReference_Estimated in foundCrossReference.DestinationTableRowReferences)
                                foreach (TableColumnReference_Valued tableColumnValue in tableRowReference_Estimated.RowShowedColumns) lineText += (lineText == "" ? "" : "\t") + tableColumnValue.Value;

                            writer.WriteLine(lineText);
                        }

                    if (aExportationKind == ExportationKind.Full || aExportationKind == ExportationKind.OnlyNotFoundItems)
                    {
                        // To-be-defined and not-found rows write only their source values.
                        foreach (TableRowCrossReference toBeDefinedCrossReference in ToBeDefinedCrossReferences)
                        {
                            lineText = "";
                            foreach (TableColumnReference_Valued tableColumnValue in toBeDefinedCrossReference.SourceTableRowReference.RowShowedColumns) lineText += (lineText == "" ? "" : "\t") + tableColumnValue.Value;
                            writer.WriteLine(lineText);
                        }

                        foreach (TableRowCrossReference notFoundCrossReference in NotFoundCrossReferences)
                        {
                            lineText = "";
                            foreach (TableColumnReference_Valued tableColumnValue in notFoundCrossReference.SourceTableRowReference.RowShowedColumns) lineText += (lineText == "" ? "" : "\t") + tableColumnValue.Value;
                            writer.WriteLine(lineText);
                        }
                    }

                    writer.Close();
                    retVal = true;
                }
            }
            catch
            { }

            return retVal;
        }

        #endregion
    }
}
