using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using cor_runtime_syrenix.business.dictionaries;
using raldelio.business.tasks;
using raldelio.data;
using raldelio.data.connections;
using raldelio.data.connections.imap;
using raldelio.data.global;
using raldelio.data.settings;
using raldelio.data.context;
using raldelio.data.database;
using raldelio.data.information;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.system.tracking;
using pbl_bizLibEcm_blb.informationKinds.settings;
using Xunit;

namespace Backend.Tests.raldelio
{
    public class DataTests
    {
        [Fact]
        public void ObjectDetailKeepsTypedValuesThroughXml()
        {
            ObjectDetail detail = new ObjectDetail();
            detail.AddAttribute("Count", 12, ObjectAttributeValueType.Integer);
            detail.AddAttribute("Label", "abc", ObjectAttributeValueType.String);

            ObjectDetail loaded = ObjectDetail.LoadFromXmlString(detail.ToXml(), false, null);

            Assert.Equal("12", loaded.GetAttributeStringValue("count"));
            Assert.Equal("abc", loaded.GetAttributeStringValue("LABEL"));
        }

        [Fact]
        public void CheckValueGivesTheCodeOfEachBrokenRule()
        {
            ObjectAttributeValueConstraintStatement rules = new ObjectAttributeValueConstraintStatement() { IsValueRequired = true, MinValue = "1", MaxValue = "10" };
            CultureInfo culture = new CultureInfo("en-US");

            Assert.Equal("201", rules.CheckValue("", ObjectAttributeValueType.Number, culture, null).TaskErrors.Single().ResultCode);
            Assert.Equal("220", rules.CheckValue("x", ObjectAttributeValueType.Number, culture, null).TaskErrors.Single().ResultCode);
            Assert.Equal("206", rules.CheckValue("11", ObjectAttributeValueType.Number, culture, null).TaskErrors.Single().ResultCode);
            Assert.Equal("ERROR_MINVALUE:A", rules.CheckValue("0", ObjectAttributeValueType.Number, culture, "A").TaskErrors.Single().ResultCode);
            Assert.False(rules.CheckValue("5", ObjectAttributeValueType.Number, culture, null).HasTaskErrors());
        }

        [Fact]
        public void DataContextElementSurvivesSaveAndLoad()
        {
            string path = Path.GetTempFileName();
            DataContext context = new DataContext();
            context.AddDynamicElement("Kept", "Entity", "stored value", InformationPersistenceLevel.Persistent);
            Assert.True(context.Save(path));

            TaskLog log = new TaskLog();
            DataContext loaded = DataContext.Load(path, ref log);

            Assert.False(log.HasTaskExceptions());
            Assert.Equal("stored value", loaded.GetDynamicElement("Kept", "Entity"));
        }

        [Fact]
        public void ParameterStringsFillCarriers()
        {
            DbDataTable table = DbDataTable.LoadFromParamString("dataModule=ECM;dataTable=DOCS");
            RepositoryFolder folder = RepositoryFolder.LoadFromParameterString("dataModule=M;path=/tmp/x");

            Assert.Equal(("ECM", "DOCS"), (table.DataModule, table.Name));
            Assert.Equal("/tmp/x", folder.Path);
        }

        [Fact]
        public void FileReferenceCheckReportsMissingPathAndFile()
        {
            InformationReference reference = new InformationReference() { DataSourceKind = DataSourceKind.File };
            Assert.Equal("701", reference.Check().TaskErrors.Single().ResultCode);

            reference.FilePath = Path.Combine(Path.GetTempPath(), "no-such-file.txt");
            Assert.Equal("702", reference.Check().TaskErrors.Single().ResultCode);

            ObjectAttribute input = new ObjectAttribute("In", new RepositoryFile(Path.GetTempPath()), ObjectAttributeValueType.Object);
            input.ValueContraintStatement.MaxValueNumber = 2;
            Assert.False(input.Repair().HasTaskExceptions());
            Assert.False(input.Check().HasTaskErrorsOrExceptions());
        }

        [Fact]
        public void CopiesKeepTitleDescriptionAndDates()
        {
            BaseObject source = new BaseObject() { Title = new GlobalObjectAttribute("T"), Description = new GlobalObjectAttribute("D") };
            BaseObject updated = new BaseObject();
            updated.Update(source);
            Assert.Equal(("T", "D"), (source.Clone().GetTitleLabel(), updated.GetDescriptionLabel()));

            ObjectAttribute original = new ObjectAttribute("Kind", ObjectAttributeValueType.String);
            original.ValueContraintStatement.DefaultValue = "A";
            original.Clone().Clear();
            Assert.Equal("A", original.ValueContraintStatement.DefaultValue);

            DateTime date = new DateTime(2024, 1, 5, 13, 7, 9);
            ObjectAttribute attribute = new ObjectAttribute("When", date, ObjectAttributeValueType.Date);
            Assert.Equal(date, attribute.GetValue());
            Assert.True(attribute.CheckStringValueType());
        }

        [Fact]
        public void UpdateAddsMissingReferenceAttributesUnderTheirNamesWithTheirValues()
        {
            ObjectDetail reference = new ObjectDetail();
            reference.AddAttribute("A", "1", ObjectAttributeValueType.String);
            reference.AddAttribute("B", "2", ObjectAttributeValueType.String);
            ObjectDetail detail = new ObjectDetail();

            detail.Update(new List<ObjectDetail>() { reference });

            Assert.Equal(("1", "2"), (detail.GetAttributeStringValue("A"), detail.GetAttributeStringValue("B")));
        }

        [Fact]
        public void RangeLabelsSayWhichBoundIsBroken()
        {
            Assert.StartsWith("Too small value. Value should be greater than '1'", ObjectAttributeValueConstraintStatement.GetErrorLabelFromCode("205", "1").GetLabel("en"));
            Assert.StartsWith("Too large value. Value should be lower than '9'", ObjectAttributeValueConstraintStatement.GetErrorLabelFromCode("206", "9").GetLabel("en"));
        }

        [Fact]
        public void DerivedSettingsComeBackFromXml()
        {
            SettingsDefinition loaded = SettingsDefinition.LoadFromXmlString(new SettingsDefinition_File_PlainTextDelimited() { FieldDelimiter = "|" }.ToXml());

            Assert.Equal("|", Assert.IsType<SettingsDefinition_File_PlainTextDelimited>(loaded).GetSettingString("fieldDelimiter"));
        }

        [Fact]
        public void ConnectionConfigurationsKeepTheirKindAndSettings()
        {
            Assert.Equal(ConnectionKind.Pop3, ConnectionConfiguration.Create(ConnectionKind.Pop3).ConnectionKind);
            Assert.Equal(ConnectionKind.Smtp, ConnectionConfiguration.Create(ConnectionKind.Smtp).ConnectionKind);
            Assert.Equal(ConnectionKind.SqlClientEntity, ConnectionConfiguration.Create(ConnectionKind.SqlClientEntity).ConnectionKind);

            ConnectionConfiguration_Imap imap = new ConnectionConfiguration_Imap() { Host = "localhost", Port = 143, Login = "me" };
            ConnectionConfiguration_Imap clone = (ConnectionConfiguration_Imap)imap.Clone();
            Assert.Equal(("localhost", 143, "me"), (clone.Host, clone.Port, clone.Login));

            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(ConnectionConfiguration)).Serialize(writer, ConnectionConfiguration.Create(ConnectionKind.SqlClient));
            Assert.Contains("ConnectionConfiguration_SqlClient", writer.ToString());
        }

        [Fact]
        public void DataContextRegistersLibraryContextsAndTakesNewOnesAfterLoad()
        {
            RuntimeCentralBusinessDictionary catalogue = RuntimeCentralBusinessDictionary.Load(AppContext.BaseDirectory + "cor_runtime_syrenix/CentralBusinessDictionary.xml", new TaskLog());
            DataContext context = new DataContext(catalogue);
            Assert.Same(context, context.GetBusinessDataContext("tstlib").GetDataContext());

            string path = Path.GetTempFileName();
            context.Save(path);
            TaskLog log = new TaskLog();
            DataContext loaded = DataContext.Load(path, ref log);
            loaded.AddBusinessDataContext("tstlib", new tst_bizLibTest_blb.context.DataContext_tstlib(loaded));
            Assert.NotNull(loaded.GetBusinessDataContext("TSTLIB"));
        }

        [Fact]
        public void InitializeTakesTheUniqueName()
        {
            BusinessTask task = new BusinessTask();
            task.Initialize(new BusinessTask() { Name = "Echo", UniqueName = "tst$echo" });

            Assert.Equal("tst$echo", task.UniqueName);
        }

        [Fact]
        public void RepairTakesTheDefinitionValueType()
        {
            BusinessTask task = new BusinessTask();
            task.Inputs.Add(new ObjectAttribute("Count", ObjectAttributeValueType.Integer));
            BusinessTask definition = new BusinessTask();
            definition.Inputs.Add(new ObjectAttribute("Count", ObjectAttributeValueType.Text));

            task.Repair(definition);

            Assert.Equal(ObjectAttributeValueType.Text, task.Inputs[0].ValueType);
        }
    }
}
