using System.Runtime.Serialization;

namespace cor_runtime_syrenix.application.versioning
{
    /// <summary>
    /// Answer describing a downloadable setup file. SetupFileSize and CreationDate are strings, so
    /// readers must parse them and handle the empty default; ids default to -1.
    /// </summary>
    [DataContract]
    public class UpdateInformationRequest
    {
        /// <summary>
        /// platform module id of platform module affected.
        /// </summary>
        [DataMember]
        public long PlatformModuleId { get; set; } = -1;
        /// <summary>
        /// platform module instance id of platform module instance affected.
        /// </summary>
        [DataMember]
        public long PlatformModuleInstanceId { get; set; } = -1;
        /// <summary>
        /// url of the setup file.
        /// </summary>
        [DataMember]
        public string SetupFileUrl { get; set; } = "";
        /// <summary>
        /// setup file size.
        /// </summary>
        [DataMember]
        public string SetupFileSize { get; set; } = "";
        /// <summary>
        /// creation date of the setup file.
        /// </summary>
        [DataMember]
        public string CreationDate { get; set; } = "";
        /// <summary>
        /// version of the setup file. (example: 1.6.0.0)
        /// </summary>
        [DataMember]
        public string NewVersion { get; set; } = "";
    }
}
