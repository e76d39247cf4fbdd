/*
 * Cross-references two table files as a business task. Both files are loaded into DataTables and
 * each rule's columns are checked. Every source row is then scored against every destination row
 * by a weighted average of per-column string similarities, with the algorithm picked by Estimate.
 * ShowRow copies the configured display columns into result rows. Each source row is filed under
 * one of three outcome lists of a CrossReferenceResult, which is saved as the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using raldelio.data.repository;
using raldelio.data.objects;

using raldelio.system.tasks;
using raldelio.system.tracking;

using pbl_bizLibBpm_blb.classes.runtime;
using pbl_bizLibEcm_blb.informationKinds.templates;
using pbl_bizLibEcm_blb.classes.documents.handlers;
using pbl_bizLibEcm_blb.classes.crossReferences;
using pbl_bizLibEcm_blb.classes.crossReferences.algorithms;
using pbl_bizLibEcm_blb.classes.crossReferences.results;
using pbl_bizLibEcm_blb.classes.crossReferences.rules;

namespace pbl_bizLibEcm_blb.tasks
{
    public class Ecm_CrossReferenceTableFileToTableFile : RuntimeBusinessTask
    {
        private RepositoryFile mSourceFile;
        private RepositoryFile mDestinationFile;
        private OperationRule_Comparison_TextTable mCrossReferenceStatement;
        private RepositoryFile mOutputReportFile;
        /// <summary>
        /// Line limit passed unchanged to the table loader for both files.
        /// </summary>
        private int mMaximumLineNumber = -1;

        public Ecm_CrossReferenceTableFileToTableFile()
        {

        }

        public RepositoryFile SourceFile { get { return mSourceFile; } set { mSourceFile = value; } }
        public RepositoryFile DestinationFile { get { return mDestinationFile; } set { mDestinationFile = value; } }


        public OperationRule_Comparison_TextTable CrossReferenceStatement { get { return mCrossReferenceStatement; } set { mCrossReferenceStatement = value; } }
        public RepositoryFile OutputReportFile { get { return mOutputReportFile; } set { mOutputReportFile = value; } }
        public int MaximumLineNumber { get { return mMaximumLineNumber; } set { mMaximumLineNumber = value; } }

        /// <summary>
        /// Scores each source row against every destination row with the weighted similarity rules
        /// of the statement, sorts it into found, to be defined or not found by the thresholds,
        /// and writes the result to the report file (XML) and its export beside it (text).
        /// </summary>
        protected override void Process(ref TaskLog aTaskLog)
        {
            base.Process(ref aTaskLog);

            // All four inputs are required; if any is missing, the run ends as completed with
            // nothing done.
            if (mSourceFile == null || mDestinationFile == null || mCrossReferenceStatement == null || mOutputReportFile == null)
            {
                aTaskLog.Declare_ExecutionCompletionWithNothingDone();
                return;
            }

            try
            {
                // The task log is passed to the loader, so loading may add entries to it before
                // scoring starts.
                DataTable auxSource = TableDocumentHandler.LoadDocumentDataTable(mSourceFile, ref aTaskLog, mMaximumLineNumber);
                DataTable auxDestination = TableDocumentHandler.LoadDocumentDataTable(mDestinationFile, ref aTaskLog, mMaximumLineNumber);
                List<CrossReferenceSimilarityRule> auxRules = mCrossReferenceStatement.SimilarityRules;

                foreach (CrossReferenceSimilarityRule auxRule in auxRules)
                {
                    // Every rule's columns are checked before scoring, so a missing column stops
                    // the run with an error instead of throwing inside the nested loops.
                    if (!auxSource.Columns.Contains(auxRule.SourceTableColumnReference.ColumnName) || !auxDestination.Columns.Contains(auxRule.DestinationTableColumnReference.ColumnName))
                    {
                        aTaskLog.AddTaskError("Column not found.", TaskResult.TaskResultCriticality.Error, "",
                            "A similarity rule compares the column '" + auxRule.SourceTableColumnReference.ColumnName + "' with the column '" + auxRule.DestinationTableColumnReference.ColumnName + "', which the files lack.", "CROSSREFERENCE_COLUMNNOTFOUND");
                        aTaskLog.Declare_ExecutionStopByError();
                        return;
                    }
                }

                // The global rule weight is the divisor that normalises each score; when it is 0
                // or less, every mark is 0 and no destination row is kept.
                float auxTotalWeight = mCrossReferenceStatement.GetGlobalSimilarityRuleWeight();
                CrossReferenceResult auxResult = new CrossReferenceResult()
                {
                    SourceShowedFields = mCrossReferenceStatement.SourceShowedFields,
                    DestinationShowedFields = mCrossReferenceStatement.DestinationShowedFields
                };

                // Work grows with source rows times destination rows times rules.
                for (int i = 0; i < auxSource.Rows.Count; i++)
                {
                    float[] auxMarks = new float[auxDestination.Rows.Count];
                    for (int j = 0; j < auxDestination.Rows.Count; j++)
                    {
                        float auxScore = 0;
                        foreach (CrossReferenceSimilarityRule auxRule in auxRules)
                        {
                            auxScore += auxRule.Weight * Estimate(auxRule.AlgorithmLevel,
                                Convert.ToString(auxSource.Rows[i][auxRule.SourceTableColumnReference.ColumnName]),
                                Convert.ToString(auxDestination.Rows[j][auxRule.DestinationTableColumnReference.ColumnName]));
                        }
                        // With rules weighted 2 and 1 whose estimates are 1.0 and 0.5, and a
                        // global weight of 3, the mark is (2 × 1.0 + 1 × 0.5) / 3 ≈ 0.83.
                        auxMarks[j] = (auxTotalWeight > 0) ? auxScore / auxTotalWeight : 0;
                    }

                    // Only the destination rows kept are shown
                    float auxBestMark = auxMarks.Length > 0 ? auxMarks.Max() : 0;
                    // A destination row is kept if its mark is above zero and at least
                    // BestFoundItemRatio times the best mark: with a best of 0.8 and a ratio of
                    // 0.9, rows scoring 0.72 or more are listed, highest first.
                    TableRowCrossReference auxCrossReference = new TableRowCrossReference()
                    {
                        SourceTableRowReference = ShowRow(new TableRowReference_Showed(), auxSource, i, mCrossReferenceStatement.SourceShowedFields),
                        DestinationTableRowReferences = Enumerable.Range(0, auxMarks.Length)
                            .Where(j => auxMarks[j] > 0 && auxMarks[j] >= auxBestMark * mCrossReferenceStatement.BestFoundItemRatio)
                            .Select(j => { TableRowReference_Estimated auxRow = (TableRowReference_Estimated)ShowRow(new TableRowReference_Estimated(), auxDestination, j, mCrossReferenceStatement.DestinationShowedFields); auxRow.Mark = auxMarks[j]; return auxRow; })
                            .OrderByDescending(o => o.Mark).ToList()
                    };

                    // The best mark alone decides the list: at or above FoundItemThreshold means
                    // found, otherwise at or above ToBeDefinedItemThreshold means to be defined,
                    // else not found. With no destination rows the best mark is 0.
                    if (auxBestMark >= mCrossReferenceStatement.FoundItemThreshold) auxResult.FoundCrossReferences.Add(auxCrossReference);
                    else if (auxBestMark >= mCrossReferenceStatement.ToBeDefinedItemThreshold) auxResult.ToBeDefinedCrossReferences.Add(auxCrossReference);
                    else auxResult.NotFoundCrossReferences.Add(auxCrossReference);
                }

                auxResult.SaveXml(mOutputReportFile.Path);
                // The text export sits next to the report under the same name with a .txt
                // extension, e.g. 'out.xml' gives 'out.txt'.
                auxResult.Export(Path.ChangeExtension(mOutputReportFile.Path, ".txt"), CrossReferenceResult.ExportationKind.Full);

                aTaskLog.Task.ReportStatement = new ReportStatement(ReportStatement.BasicReportKind.Link) { ReportFilePath = mOutputReportFile.Path };
                aTaskLog.Declare_ExecutionCompletion();
            }
            catch (Exception auxException)
            {
                aTaskLog.AddTaskException(auxException, TaskResult.TaskResultCriticality.CriticalBreak, "");
            }
        }

        /// <summary>
        /// Level 1 uses global similarity and level 2 word matching; any other value falls back to
        /// exact comparison. All three use the statement's comparison level.
        /// </summary>
        private float Estimate(int aAlgorithmLevel, string aSourceString, string aDestinationString)
        {
            switch (aAlgorithmLevel)
            {
                case 1: return CrossReferenceHelper_GlobalSimilarity.Estimate(aSourceString, aDestinationString, mCrossReferenceStatement.ComparisonLevel);
                case 2: return CrossReferenceHelper_WordMatching.Estimate(aSourceString, aDestinationString, mCrossReferenceStatement.ComparisonLevel);
            }
            return CrossReferenceHelper_Exactitude.Estimate(aSourceString, aDestinationString, mCrossReferenceStatement.ComparisonLevel);
        }

        /// <summary>
        /// Fills the given row object and returns it, so callers can pass a
        /// TableRowReference_Estimated and cast the result back. A display column missing from the
        /// table is shown as an empty string rather than throwing.
        /// </summary>
        private static TableRowReference_Showed ShowRow(TableRowReference_Showed aRow, DataTable aTable, int aRowIndex, List<TableColumnReference> someShowedFields)
        {
            aRow.RowIndex = aRowIndex;
            foreach (TableColumnReference auxField in someShowedFields)
            {
                aRow.RowShowedColumns.Add(new TableColumnReference_Valued(auxField.ColumnName, aTable.Columns.Contains(auxField.ColumnName) ? Convert.ToString(aTable.Rows[aRowIndex][auxField.ColumnName]) : ""));
            }
            return aRow;
        }
    }
}
