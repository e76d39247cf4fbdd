using System;
using cor_bizLibDatabase_blb.classes;
using cor_runtime_syrenix.business.dictionaries;
using raldelio.business.libraries;
using raldelio.data.configuration;
using raldelio.data.context;
using raldelio.data.information;
using raldelio.data.settings;
using raldelio.data.templates;
using raldelio.system.script;
using raldelio.system.tracking;

namespace cor_runtime_syrenix.data.configuration
{
  /// <summary>
  /// Fills the settings and the template of a configuration statement from their references, as the
  /// classes that its information kind and format name in their library.
  /// </summary>
  public static class InformationConfigurationLoader
  {
    public static void LoadSettingsObject(TaskLog aTaskLog, InformationConfigurationStatement aInformationConfigurationStatement, RuntimeDynamicBusinessDictionary aRuntimeDynamicBusinessDictionary,
      DataContext aDataContext, ScriptInterpreter aScriptInterpreter, DbConnectionManager aDbConnectionManager)
    {
      InformationKind vInformationKind = aRuntimeDynamicBusinessDictionary.GetInformationKindWithUniqueName(aInformationConfigurationStatement.InformationKindUniqueName);
      InformationFormat vInformationFormat = (vInformationKind == null) ? null : vInformationKind.GetFormatWithUniqueName(aInformationConfigurationStatement.InformationFormatUniqueName);
      Type vType = (vInformationFormat == null) ? null : ((DynamicBusinessLibrary)aRuntimeDynamicBusinessDictionary.LoadedBusinessLibraries[vInformationKind.BusinessLibraryName.ToLower()])
        .GetBusinessObjectType(vInformationFormat.SettingsClassName, BusinessLibrary.BusinessObjectKind.INFORMATION_SETTING);
      if (vType == null)
      {
        aTaskLog.AddTaskError("Settings class not found.", TaskResult.TaskResultCriticality.Error, "",
          "No settings class for the format '" + aInformationConfigurationStatement.InformationFormatUniqueName + "'.", "CONFIGURATION_SETTINGSNOTFOUND");
        return;
      }
      aInformationConfigurationStatement.SettingsDefinitionObject = (SettingsDefinition)InformationReferenceLoader.LoadReferedObject(
        aInformationConfigurationStatement.SettingsDefinitionReference, vType, aTaskLog, aDataContext, aScriptInterpreter, aDbConnectionManager);
    }

    public static void LoadTemplateObject(TaskLog aTaskLog, InformationConfigurationStatement aInformationConfigurationStatement, RuntimeDynamicBusinessDictionary aRuntimeDynamicBusinessDictionary,
      DataContext aDataContext, ScriptInterpreter aScriptInterpreter, DbConnectionManager aDbConnectionManager)
    {
      Type vType = aRuntimeDynamicBusinessDictionary.GetBusinessObjectType(BusinessLibrary.BusinessObjectKind.InformationManager, aInformationConfigurationStatement.InformationKindUniqueName);
      if (vType == null)
      {
        aTaskLog.AddTaskError("Template class not found.", TaskResult.TaskResultCriticality.Error, "",
          "No template class for the information kind '" + aInformationConfigurationStatement.InformationKindUniqueName + "'.", "CONFIGURATION_TEMPLATENOTFOUND");
        return;
      }
      aInformationConfigurationStatement.TemplateDefinitionObject = (BaseDataTemplate)InformationReferenceLoader.LoadReferedObject(
        aInformationConfigurationStatement.TemplateDefinitionReference, vType, aTaskLog, aDataContext, aScriptInterpreter, aDbConnectionManager);
    }
  }
}
