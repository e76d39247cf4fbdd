using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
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
        private static RepositoryFile ExcelFile(string aPath, string aSheetName, bool aHasHeader = true)
        {
            DocumentTemplate_TextTable template = new DocumentTemplate_TextTable();
            template.Detail.Attributes.Add(new ObjectAttribute("customer", ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute("Customer") });
            template.Detail.Attributes.Add(new ObjectAttribute("amount", ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute("Amount") });
            template.UpdateFieldIndexes();
            return new RepositoryFile(aPath) { Configuration = new InformationConfigurationStatement {
                InformationFormatUniqueName = "ecm_standard$TextTable$File_Excel", TemplateDefinitionObject = template,
                SettingsDefinitionObject = new SettingsDefinition_File_Excel { Version = "2007", SheetName = aSheetName, HasHeader = aHasHeader } } };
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
            Assert.Equal(typeof(string), reader.GetFieldType(0));
            Assert.True(reader.Read());
            Assert.Equal("Ada", reader["Customer"]);
            Assert.Equal(12.5, reader[1]);
            Assert.Equal(reader[reader.GetOrdinal("Customer")], reader.GetValue(0));
            Assert.True(reader.Read());
            Assert.Equal(3.0, reader["Amount"]);
            Assert.False(reader.Read());
            reader.Close();
            Assert.True(reader.IsClosed);

            // The 2003 binary format, written here by NPOI, with a Guid as its text.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            Guid id = Guid.NewGuid();
            NPOI.HSSF.UserModel.HSSFWorkbook xls = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = xls.CreateSheet("Orders");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Customer"); sheet.GetRow(0).CreateCell(1).SetCellValue("Amount");
            sheet.CreateRow(1).CreateCell(0).SetCellValue(id.ToString()); sheet.GetRow(1).CreateCell(1).SetCellValue(12.5);
            using (FileStream stream = File.Create(path)) xls.Write(stream);
            RepositoryFile file = ExcelFile(path, "Orders");
            ((SettingsDefinition_File_Excel)file.Configuration.SettingsDefinitionObject).Version = "2003";
            reader = TableDocumentHandler.LoadDocument(file, ref log);

            Assert.Equal("Amount", reader.GetName(1));
            Assert.True(reader.Read());
            Assert.Equal((id, 12.5), (reader.GetGuid(0), reader["Amount"]));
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

        [Fact]
        public void TheStartTransformsAnXlsxInAProcessOfItsOwn()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "examples"))) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.Copy(WriteOrders(), Path.Combine(folder, "orders.xlsx"));
            File.WriteAllText(Path.Combine(folder, "xlsx.xml"), "<settingsDefinition_File_Excel xmlns=\"http://www.w3.org/2001/dkm.xsd\"><version>2007</version><sheetName>Orders</sheetName><hasHeader>true</hasHeader></settingsDefinition_File_Excel>");
            string[] inputs = File.ReadAllText(Path.Combine(folder, "transform-inputs.xml")).Split("DestinationFile");
            File.WriteAllText(Path.Combine(folder, "transform-inputs.xml"), inputs[0].Replace("orders.csv", "orders.xlsx").Replace("File_PlainTextDelimited", "File_Excel").Replace("settings.xml", "xlsx.xml") + "DestinationFile" + inputs[1]);

            string start = "\"" + Path.Combine(AppContext.BaseDirectory, "cor_runtime_syrenix_start.dll") + "\" -c catalogue.xml -t Ecm_TransformTableFileToTableFile -i transform-inputs.xml -o log.xml";
            using (Process process = Process.Start(new ProcessStartInfo("dotnet", start) { WorkingDirectory = folder })) process.WaitForExit();

            Assert.Equal(new[] { "\"Customer\";\"Amount\"", "\"Ada\";\"12.5\"", "\"Bob\";\"3\"" }, File.ReadAllLines(Path.Combine(folder, "orders_out.csv")));
        }

        [Fact]
        public void AnEmptyCellIsReadAsDBNull()
        {
            string path = WriteOrders();
            using (XLWorkbook workbook = new XLWorkbook(path)) { workbook.Worksheet("Orders").Cell(3, 2).Clear(); workbook.Save(); }
            TaskLog log = new TaskLog();
            DbDataReader reader = TableDocumentHandler.LoadDocument(ExcelFile(path, "Orders"), ref log);
            reader.Read(); reader.Read();

            Assert.Equal(DBNull.Value, reader["Amount"]);
            reader.Close();
        }

        [Fact]
        public void TheLineLimitStopsTheRows()
        {
            TaskLog log = new TaskLog();
            Assert.Single(TableDocumentHandler.LoadDocumentDataTable(ExcelFile(WriteOrders(), "Orders"), ref log, 1).Rows);
        }

        [Fact]
        public void AnXlsxWithoutHeaderIsNamedFromTheTemplate()
        {
            TaskLog log = new TaskLog();
            DataTable table = TableDocumentHandler.LoadDocumentDataTable(ExcelFile(WriteOrders(), "Orders", false), ref log);

            Assert.Equal("Amount", table.Columns[1].ColumnName);
            Assert.Equal("Ada", table.Rows[1]["Customer"]);
        }
    }
}
