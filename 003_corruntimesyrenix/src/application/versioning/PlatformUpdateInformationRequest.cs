using System.Runtime.Serialization;

namespace cor_runtime_syrenix.application.versioning
{
    /// <summary>
    /// Data contract a client sends to ask whether an update exists; only members marked DataMember
    /// are serialized. Id -1 and empty strings are the defaults for anything not set.
    /// </summary>
    [DataContract]
    public class PlatformUpdateInformationRequest
    {
        /// <summary>
        /// module Id
        /// </summary>
        [DataMember]
        public long PlatformModuleId { get; set; } = -1;
        /// <summary>
        /// module instance Name.
        /// </summary>
        [DataMember]
        public string PlatformModuleInstanceName { get; set; } = "";
        /// <summary>
        /// current Version. (example: 1.6.0.0)
        /// </summary>
        [DataMember]
        public string CurrentVersion { get; set; } = "";
    }
}
