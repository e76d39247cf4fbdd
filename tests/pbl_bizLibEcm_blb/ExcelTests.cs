using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using ClosedXML.Excel;
using pbl_bizLibEcm_blb.classes.documents.handlers;
using pbl_bizLibEcm_blb.informationKinds.settings;
using pbl_bizLibEcm_blb.informationKinds.templates;
using raldelio.data.configuration;
using raldelio.data.global;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.pbl_bizLibEcm_blb
{
    public class ExcelTests
    {
        private static RepositoryFile ExcelFile(string aPath, string aSheetName)
        {
            DocumentTemplate_TextTable template = new DocumentTemplate_TextTable();
            template.Detail.Attributes.Add(new ObjectAttribute("customer", ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute("Customer") });
            template.Detail.Attributes.Add(new ObjectAttribute("amount", ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute("Amount") });
            return new RepositoryFile(aPath) { Configuration = new InformationConfigurationStatement {
                InformationFormatUniqueName = "ecm_standard$TextTable$File_Excel", TemplateDefinitionObject = template,
                SettingsDefinitionObject = new SettingsDefinition_File_Excel { Version = "2007", SheetName = aSheetName, HasHeader = true } } };
        }

        // Writes the sheet "Orders" through the handler, then puts a sheet "Summary" before it.
        private static string WriteOrders()
        {
            DataTable rows = new DataTable();
            rows.Columns.Add("customer"); rows.Columns.Add("amount", typeof(double));
            rows.Rows.Add("Ada", 12.5); rows.Rows.Add("Bob", 3.0);
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            TaskLog log = TableDocumentHandler.CreateDocument(ExcelFile(path, "Orders"), null, rows.CreateDataReader());
            Assert.False(log.HasTaskErrorsOrExceptions());
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet summary = workbook.AddWorksheet("Summary", 1);
                summary.Cell(1, 1).Value = "Total"; summary.Cell(2, 1).Value = "all";
                workbook.Save();
            }
            return path;
        }

        [Fact]
        public void ATableWrittenToXlsxIsReadBackFromTheSheetNamedInTheSettings()
        {
            TaskLog log = new TaskLog();
            DbDataReader reader = TableDocumentHandler.LoadDocument(ExcelFile(WriteOrders(), "Orders"), ref log);

            Assert.Equal(2, reader.RecordsAffected);
            Assert.Equal("Amount", reader.GetName(1));
            Assert.Equal(1, reader.GetOrdinal("Amount"));
            Assert.True(reader.Read());
            Assert.Equal("Ada", reader["Customer"]);
            Assert.Equal(12.5, reader[1]);
            Assert.Equal(reader[reader.GetOrdinal("Customer")], reader.GetValue(0));
            Assert.True(reader.Read());
            Assert.Equal(3.0, reader["Amount"]);
            Assert.False(reader.Read());
            reader.Close();
        }

        [Fact]
        public void DetectedSettingsTakeTheFirstSheetWithItsHeader()
        {
            RepositoryFile file = new RepositoryFile(WriteOrders());
            TaskLog log = new TaskLog();
            TableDocumentHandler.DetectSettingsDefinition_TextTable(file, ref log);

            SettingsDefinition_File_Excel settings = (SettingsDefinition_File_Excel)file.Configuration.SettingsDefinitionObject;
            Assert.Equal("Summary", settings.SheetName);
            Assert.Equal(".xlsx", TableDocumentHandler.DetectFileExtension(file));
            Assert.Equal(new List<string> { "Total" }, TableDocumentHandler.GetFieldNames(file, ref log));
            DataTable table = TableDocumentHandler.LoadDocumentDataTable(file, ref log);
            Assert.Single(table.Rows);
            Assert.Equal("all", table.Rows[0]["Total"]);
            Assert.False(log.HasTaskErrorsOrExceptions());
        }
    }
}
