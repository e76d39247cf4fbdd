using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using cor_runtime_syrenix.business.dictionaries;
using pbl_bizLibEcm_blb.classes.actions;
using pbl_bizLibEcm_blb.classes.documents;
using pbl_bizLibEcm_blb.classes.schema;
using pbl_bizLibEcm_blb.context;
using pbl_bizLibEcm_blb.informationKinds.templates;
using raldelio.data.context;
using raldelio.system.tracking;
using Xunit;

namespace Backend.Tests.pbl_bizLibEcm_blb
{
    public class ContextTests
    {
        private static DataContext_ecm_standard Reload(DataContext_ecm_standard aContext)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DataContext_ecm_standard));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, aContext);
            DataContext_ecm_standard loaded = (DataContext_ecm_standard)serializer.Deserialize(new StringReader(writer.ToString()));
            loaded.RefreshContext();
            return loaded;
        }

        [Fact]
        public void MetaSchemaOperationsSurviveReload()
        {
            DataContext_ecm_standard context = new DataContext_ecm_standard();
            MetaObjectGroup kept = context.CreateMetaObjectGroup(context.MetaSchema);
            MetaObjectGroup other = context.CreateMetaObjectGroup(context.MetaSchema);
            MetaObject moved = context.CreateMetaObject(other);
            MetaObject deleted = context.CreateMetaObject(kept);

            Assert.True(context.MoveMetaObject(moved, kept));
            Assert.False(context.MoveMetaObject(kept, kept));
            MetaObject copy = context.DuplicateMetaObject(moved, other);
            Assert.True(context.DeleteMetaObject(deleted));

            DataContext_ecm_standard loaded = Reload(context);

            MetaObjectGroup loadedKept = (MetaObjectGroup)loaded.GetMetaObjectWithId(kept.Id);
            Assert.Equal(new[] { moved.Id }, loadedKept.SubMetaObjects.Select(o => o.Id));
            Assert.Equal(new[] { copy.Id }, ((MetaObjectGroup)loaded.GetMetaObjectWithId(other.Id)).SubMetaObjects.Select(o => o.Id));
            Assert.Same(loadedKept, loaded.GetMetaObjectWithId(moved.Id).Group);
        }

        [Fact]
        public void DocumentLibraryOperationsSurviveReload()
        {
            DataContext_ecm_standard context = new DataContext_ecm_standard();
            MetaObjectGroup group = context.CreateMetaObjectGroup(context.MetaSchema);
            MetaObject kind = context.CreateMetaObject(group);
            DocumentCollection source = context.CreateDocumentCollection(context.DocumentLibrary.Root, group);
            DocumentCollection destination = context.CreateDocumentCollection(context.DocumentLibrary.Root);
            DocumentCollection child = context.CreateDocumentCollection(destination);
            Document document = context.CreateDocument(source, kind);
            Document removed = context.CreateDocument(source);

            Assert.True(context.MoveDocumentToDocumentCollection(document, source, destination));
            Assert.True(context.MoveDocumentCollection(child, source));
            DocumentCollection copy = context.DuplicateDocumentCollection(destination);
            Assert.True(context.DeleteDocument(removed));

            DataContext_ecm_standard loaded = Reload(context);

            DocumentCollection loadedDestination = loaded.GetDocumentCollectionWithId(destination.Id);
            Document loadedDocument = loaded.GetDocumentWithId(document.Id);
            Assert.Same(loadedDocument, loadedDestination.Documents.Single());
            Assert.Same(loaded.GetMetaObjectWithId(kind.Id), loadedDocument.MetaObject);
            Assert.Same(loaded.GetDocumentCollectionWithId(source.Id), loaded.GetDocumentCollectionWithId(child.Id).Parent);
            Assert.Same(loadedDocument, loaded.GetDocumentCollectionWithId(copy.Id).Documents.Single());
            Assert.Null(loaded.GetDocumentWithId(removed.Id));
            Assert.Empty(loaded.GetDocumentCollectionWithId(source.Id).Documents);
        }

        private static RuntimeCentralBusinessDictionary Catalogue()
        {
            return RuntimeCentralBusinessDictionary.Load(AppContext.BaseDirectory + "examples/catalogue.xml", new TaskLog());
        }

        private static DataContext_ecm_standard Joined(DataContext aContext)
        {
            return Assert.IsType<DataContext_ecm_standard>(aContext.GetBusinessDataContext("ecm_standard"));
        }

        [Fact]
        public void CatalogueDataContextsJoinTheEcmContext()
        {
            DataContext all = new DataContext(Catalogue());
            DataContext selected = new DataContext(Catalogue(), new List<string>() { "ecm_standard" });

            Assert.Same(all, Joined(all).GetDataContext());
            Assert.Same(selected, Joined(selected).GetDataContext());
        }

        [Fact]
        public void JoinedEcmContextIsSetUpInTheDataContext()
        {
            DataContext context = new DataContext(Catalogue());
            DataContext_ecm_standard ecm = Joined(context);
            DocumentTemplate_TextTable template = new DocumentTemplate_TextTable();

            ecm.AddDataTemplate(template);
            ecm.RefreshContext();

            Assert.False(ecm.HasEcmActionWithId(template.Id));
            Assert.Same(template, context.GetDynamicElement(template.Id, "DataTemplate"));
            Assert.Same(ecm.MetaSchema, context.GetDynamicElement(ecm.MetaSchema.Id, "MetaSchema"));
        }

        [Fact]
        public void JoinedEcmContextOperationsGiveRightResults()
        {
            DataContext context = new DataContext(Catalogue());
            DataContext_ecm_standard ecm = Joined(context);
            MetaObjectGroup invoices = ecm.CreateMetaObjectGroup(ecm.MetaSchema);
            MetaObjectGroup paid = ecm.CreateMetaObjectGroup(invoices);
            MetaObject invoice = ecm.CreateMetaObject(invoices);
            DocumentCollection inbox = ecm.CreateDocumentCollection(ecm.DocumentLibrary.Root);
            DocumentCollection archive = ecm.CreateDocumentCollection(ecm.DocumentLibrary.Root, invoices);
            Document document = ecm.CreateDocument(inbox, invoice);
            ecm.CreateDocument(inbox, invoice);
            DocumentCollection paidBox = ecm.CreateDocumentCollection(inbox, paid);
            ecm.CreateDocumentCollection(inbox, paid);

            Assert.Same(ecm.DocumentLibrary, context.GetDynamicElement(ecm.DocumentLibrary.Id, "DocumentLibrary"));
            Assert.Equal(MetaObject.MetaObjectKind.Group, invoices.Kind);
            Assert.Equal("Copy_" + invoice.Name, ecm.DuplicateMetaObject(invoice).Name);
            Assert.True(ecm.MoveDocumentToDocumentCollection(document, inbox, archive));
            Assert.False(ecm.MoveDocumentToDocumentCollection(document, archive, inbox));
            Assert.True(ecm.MoveDocumentCollection(paidBox, archive));
            Assert.False(ecm.MoveDocumentCollection(paidBox, inbox));
            Assert.Null(ecm.DuplicateDocumentCollection(ecm.DocumentLibrary.Root));
            Assert.Same(ecm.DocumentLibrary.Root, ecm.CreateDocumentCollection(null).Parent);
            ecm.DuplicateDocuments(new List<Document>() { document }, inbox);
            Assert.Equal(new[] { inbox }, inbox.Documents.Last().Collections);
        }

        [Fact]
        public void DataContextWithTheEcmContextSurvivesSaveAndLoad()
        {
            DataContext context = new DataContext(Catalogue());
            DataContext_ecm_standard ecm = Joined(context);
            MetaObject kind = ecm.CreateMetaObject(ecm.CreateMetaObjectGroup(ecm.MetaSchema));
            ecm.CreateDocument(ecm.CreateDocumentCollection(ecm.DocumentLibrary.Root), kind);
            ecm.AddDataTemplate(new DocumentTemplate_TextTable());
            ecm.AddDataTemplate(new OperationRule_DataMapping_TextTable());
            ecm.AddDataTemplate(new OperationRule_Comparison_TextTable());
            ecm.OrganizationRules.Add(new OperationRule_OrganizationRule());
            ecm.EcmActions.Add(new EcmAction());
            string path = Path.GetTempFileName();

            Assert.True(context.Save(path));
            TaskLog log = new TaskLog();
            DataContext loaded = DataContext.Load(path, ref log);

            Assert.False(log.HasTaskExceptions());
            MetaSchema schema = (MetaSchema)loaded.GetDynamicElement(ecm.MetaSchema.Id, "MetaSchema");
            Assert.Equal(kind.Id, ((MetaObjectGroup)schema.SubMetaObjects.Single()).SubMetaObjects.Single().Id);
        }
    }
}
