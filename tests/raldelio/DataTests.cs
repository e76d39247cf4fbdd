using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using raldelio.data;
using raldelio.data.context;
using raldelio.data.database;
using raldelio.data.information;
using raldelio.data.objects;
using raldelio.data.repository;
using raldelio.system.tracking;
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
        }
    }
}
