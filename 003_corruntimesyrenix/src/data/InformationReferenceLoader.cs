using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using cor_bizLibDatabase_blb.classes;
using raldelio.business.entities;
using raldelio.data;
using raldelio.data.context;
using raldelio.data.information;
using raldelio.data.repository;
using raldelio.system.script;
using raldelio.system.tracking;

namespace cor_runtime_syrenix.data
{
  /// <summary>
  /// Materialises what an information reference points at as the requested type: a file or a
  /// folder as its repository carrier, the XML of a file or of the reference's data string as the
  /// type, an embedded template from the data context.
  /// </summary>
  public static class InformationReferenceLoader
  {
    public static object LoadReferedObject(InformationReference aInformationReference, Type aType, TaskLog aTaskLog, DataContext aDataContext,
      ScriptInterpreter aScriptInterpreter, DbConnectionManager aDbConnectionManager)
    {
      switch (aInformationReference.DataSourceKind)
      {
        case DataSourceKind.File:
          if (aType == typeof(RepositoryFile))
          {
            return new RepositoryFile(aInformationReference.FilePath) { Paths = new List<string>() { aInformationReference.FilePath } };
          }
          if (aType == typeof(RepositoryFolder))
          {
            return new RepositoryFolder() { Path = aInformationReference.FilePath };
          }
          return LoadFromXmlString(File.ReadAllText(aInformationReference.FilePath), aType);
        case DataSourceKind.Data:
          return LoadFromXmlString(aInformationReference.DataString, aType);
        case DataSourceKind.embeddedTemplate:
          return aDataContext.GetDynamicElement(aInformationReference.ObjectId, BasicBusinessEntity.DataTemplate.ToString());
      }
      aTaskLog.AddTaskError("Reference not loaded.", TaskResult.TaskResultCriticality.Error, "",
        "A reference of source kind '" + aInformationReference.DataSourceKind + "' cannot be loaded as '" + aType.Name + "'.", "INFORMATIONREFERENCE_NOTLOADED");
      return null;
    }

    /// <summary>
    /// Through the type's own static LoadFromXmlString(string) when it declares one, else through
    /// the XML serializer of the type.
    /// </summary>
    public static object LoadFromXmlString(string aXmlString, Type aType)
    {
      MethodInfo vMethodInfo = aType.GetMethod("LoadFromXmlString", BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly, null, new Type[] { typeof(string) }, null);
      if (vMethodInfo != null)
      {
        return vMethodInfo.Invoke(null, new object[] { aXmlString });
      }
      return new XmlSerializer(aType).Deserialize(new StringReader(aXmlString));
    }
  }
}
