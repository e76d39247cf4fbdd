using System.IO;
using System.Linq;
using System.Xml.Serialization;
using pbl_bizLibEcm_blb.classes.documents;
using pbl_bizLibEcm_blb.classes.schema;
using pbl_bizLibEcm_blb.context;
using Xunit;

namespace Backend.Tests.pbl_bizLibEcm_blb
{
    public class ContextTests
    {
        private static DataContext_ecm Reload(DataContext_ecm aContext)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DataContext_ecm));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, aContext);
            DataContext_ecm loaded = (DataContext_ecm)serializer.Deserialize(new StringReader(writer.ToString()));
            loaded.RefreshContext();
            return loaded;
        }

        [Fact]
        public void MetaSchemaOperationsSurviveReload()
        {
            DataContext_ecm context = new DataContext_ecm();
            MetaObjectGroup kept = context.CreateMetaObjectGroup(context.MetaSchema);
            MetaObjectGroup other = context.CreateMetaObjectGroup(context.MetaSchema);
            MetaObject moved = context.CreateMetaObject(other);
            MetaObject deleted = context.CreateMetaObject(kept);

            Assert.True(context.MoveMetaObject(moved, kept));
            Assert.False(context.MoveMetaObject(kept, kept));
            MetaObject copy = context.DuplicateMetaObject(moved, other);
            Assert.True(context.DeleteMetaObject(deleted));

            DataContext_ecm loaded = Reload(context);

            MetaObjectGroup loadedKept = (MetaObjectGroup)loaded.GetMetaObjectWithId(kept.Id);
            Assert.Equal(new[] { moved.Id }, loadedKept.SubMetaObjects.Select(o => o.Id));
            Assert.Equal(new[] { copy.Id }, ((MetaObjectGroup)loaded.GetMetaObjectWithId(other.Id)).SubMetaObjects.Select(o => o.Id));
            Assert.Same(loadedKept, loaded.GetMetaObjectWithId(moved.Id).Group);
        }

        [Fact]
        public void DocumentLibraryOperationsSurviveReload()
        {
            DataContext_ecm context = new DataContext_ecm();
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

            DataContext_ecm loaded = Reload(context);

            DocumentCollection loadedDestination = loaded.GetDocumentCollectionWithId(destination.Id);
            Document loadedDocument = loaded.GetDocumentWithId(document.Id);
            Assert.Same(loadedDocument, loadedDestination.Documents.Single());
            Assert.Same(loaded.GetMetaObjectWithId(kind.Id), loadedDocument.MetaObject);
            Assert.Same(loaded.GetDocumentCollectionWithId(source.Id), loaded.GetDocumentCollectionWithId(child.Id).Parent);
            Assert.Same(loadedDocument, loaded.GetDocumentCollectionWithId(copy.Id).Documents.Single());
            Assert.Null(loaded.GetDocumentWithId(removed.Id));
            Assert.Empty(loaded.GetDocumentCollectionWithId(source.Id).Documents);
        }
    }
}
