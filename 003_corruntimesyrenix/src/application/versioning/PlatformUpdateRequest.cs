using System.Collections.Generic;
using System.Runtime.Serialization;

namespace cor_runtime_syrenix.application.versioning
{
    /// <summary>
    /// Describes one release. OperatingSystems defaults to a list holding Windows, so a new
    /// instance is never empty; sizes and ModuleId default to -1, text members to empty strings.
    /// </summary>
    [DataContract]
    public class PlatformUpdateRequest
    {
        /// <summary>
        /// os
        /// </summary>
        [DataMember]
        public List<ModuleOperatingSystem> OperatingSystems { get; set; } = new List<ModuleOperatingSystem> { ModuleOperatingSystem.Windows };
        /// <summary>
        /// file version. (example: 1.6.0.0)
        /// </summary>
        [DataMember]
        public string FileVersion { get; set; } = "";
        /// <summary>
        /// No initializer, so InstanceIndexation and UpdateLevel start as their default values;
        /// sending one unset passes that default value on, not an absent value.
        /// </summary>
        [DataMember]
        public InstanceIndexation InstanceIndexation { get; set; }
        /// <summary>
        /// assembly version. (example: 1.6.0.0)
        /// </summary>
        [DataMember]
        public string AssemblyVersion { get; set; } = "";
        /// <summary>
        /// Update level.
        /// </summary>
        [DataMember]
        public UpdateLevel UpdateLevel { get; set; }
        /// <summary>
        /// Standard file name
        /// </summary>
        [DataMember]
        public string StandardFileName { get; set; } = "";
        /// <summary>
        /// standard file size.
        /// </summary>
        [DataMember]
        public long StandardFileSize { get; set; } = -1;
        /// <summary>
        /// specific file (eventueel voor indexation).
        /// </summary>
        [DataMember]
        public string SpecificFileName { get; set; } = "";
        /// <summary>
        /// specific file size
        /// </summary>
        [DataMember]
        public long SpecificFileSize { get; set; } = -1;
        /// <summary>
        /// module id of module to be updated.
        /// </summary>
        [DataMember]
        public long ModuleId { get; set; } = -1;
        /// <summary>
        /// module name of module to be updated.
        /// </summary>
        [DataMember]
        public string PlatformModuleName { get; set; } = "";
        /// <summary>
        /// module instance name.
        /// </summary>
        [DataMember]
        public string PlatformModuleInstanceName { get; set; } = "";
    }
}
