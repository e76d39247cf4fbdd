using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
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
    public class DelimitedTests
    {
        private static RepositoryFile TextFile(string aPath, bool aHasHeader)
        {
            DocumentTemplate_TextTable template = new DocumentTemplate_TextTable();
            template.Detail.Attributes.Add(new ObjectAttribute("customer", ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute("Customer") });
            template.Detail.Attributes.Add(new ObjectAttribute("amount", ObjectAttributeValueType.String) { Title = new GlobalObjectAttribute("Amount") });
            template.UpdateFieldIndexes();
            return new RepositoryFile(aPath) { Configuration = new InformationConfigurationStatement {
                InformationFormatUniqueName = "ecm_standard$TextTable$File_PlainTextDelimited", TemplateDefinitionObject = template,
                SettingsDefinitionObject = new SettingsDefinition_File_PlainTextDelimited { FieldDelimiter = ";", TextDelimiter = "\"", Encoding = "utf8", HasHeader = aHasHeader } } };
        }

        private static string Write(string aText)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            File.WriteAllText(path, aText);
            return path;
        }

        [Fact]
        public void DelimitedFileIsReadWithAndWithoutHeader()
        {
            TaskLog log = new TaskLog();
            DataTable withHeader = TableDocumentHandler.LoadDocumentDataTable(TextFile(Write("\"Customer\";\"Amount\"\n\"Ada\";\"12\"\n\"Bob\";\"3\"\n"), true), ref log);
            DataTable withoutHeader = TableDocumentHandler.LoadDocumentDataTable(TextFile(Write("\"Ada\";\"12\"\n\"Bob\";\"3\"\n"), false), ref log);

            Assert.Equal(new object[] { "Bob", "3" }, withHeader.Rows[1].ItemArray);
            Assert.Equal(2, withoutHeader.Rows.Count);
            Assert.Equal("12", withoutHeader.Rows[0][1]);

            Guid id = Guid.NewGuid();
            DbDataReader reader = TableDocumentHandler.LoadDocument(TextFile(Write("\"" + id + "\";\"12\"\n"), false), ref log);
            Assert.True(reader.Read());
            Assert.Equal(id, reader.GetGuid(0));
            reader.Close();
            Assert.True(reader.IsClosed);
        }

        [Fact]
        public void SettingsOfQuotedAndPlainFilesAreDetected()
        {
            RepositoryFile file = new RepositoryFile(Write("\"Customer\";\"Amount\"\n\"Ada\";\"12\"\n"));
            TaskLog log = new TaskLog();
            TableDocumentHandler.DetectSettingsDefinition_TextTable(file, ref log);

            SettingsDefinition_File_PlainTextDelimited settings = (SettingsDefinition_File_PlainTextDelimited)file.Configuration.SettingsDefinitionObject;
            Assert.Equal((";", "\""), (settings.FieldDelimiter, settings.TextDelimiter));
            Assert.Equal(new List<string> { "Customer", "Amount" }, TableDocumentHandler.GetFieldNames(file, ref log));

            RepositoryFile plain = new RepositoryFile(Write("Customer,Amount\nAda,12\n"));
            TableDocumentHandler.DetectSettingsDefinition_TextTable(plain, ref log);
            settings = (SettingsDefinition_File_PlainTextDelimited)plain.Configuration.SettingsDefinitionObject;
            Assert.Equal((",", ""), (settings.FieldDelimiter, settings.TextDelimiter));

            RepositoryFile oneLine = new RepositoryFile(Write("\"Customer\";\"Amount\"\n"));
            TableDocumentHandler.DetectSettingsDefinition_TextTable(oneLine, ref log);
            settings = (SettingsDefinition_File_PlainTextDelimited)oneLine.Configuration.SettingsDefinitionObject;
            Assert.Equal((";", "\""), (settings.FieldDelimiter, settings.TextDelimiter));
        }

        [Fact]
        public void FileWithoutTextDelimiterIsWrittenUnquoted()
        {
            DataTable rows = new DataTable();
            rows.Columns.Add("customer"); rows.Columns.Add("amount");
            rows.Rows.Add("Ada", "12");
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            RepositoryFile file = TextFile(path, true);
            ((SettingsDefinition_File_PlainTextDelimited)file.Configuration.SettingsDefinitionObject).TextDelimiter = "";

            TaskLog log = TableDocumentHandler.CreateDocument(file, null, rows.CreateDataReader());

            Assert.False(log.HasTaskErrorsOrExceptions());
            Assert.Equal(new[] { "Customer;Amount", "Ada;12" }, File.ReadAllLines(path));
        }

        [Fact]
        public void AnEmptyLastFieldOfAQuotedLineIsKept()
        {
            TaskLog log = new TaskLog();
            DataTable table = TableDocumentHandler.LoadDocumentDataTable(TextFile(Write("\"Customer\";\"Amount\";\"Note\"\n\"Ann\";\"6\";\n"), true), ref log);

            Assert.Equal(new object[] { "Ann", "6", "" }, table.Rows[0].ItemArray);
        }
    }
}
