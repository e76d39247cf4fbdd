using System;
using System.Xml;
using System.Xml.Serialization;

using cor_tracking = raldelio.system.tracking;
using cor_dictionary = raldelio.business.dictionaries;

namespace cor_runtime_syrenix.business.dictionaries {
    /// <summary>
    /// The runtime's catalogue of business libraries (name, assembly, file name of each), read from
    /// its XML file.
    /// </summary>
    [XmlRoot(ElementName = "centralBusinessDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    [XmlType(TypeName = "RuntimeCentralBusinessDictionary", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class RuntimeCentralBusinessDictionary : cor_dictionary.CentralBusinessDictionary {
        public RuntimeCentralBusinessDictionary() : base() {
        }

        /// <summary>
        /// Reads the catalogue from an XML file; on failure the exception goes to the log and an
        /// empty catalogue is returned.
        /// </summary>
        public static RuntimeCentralBusinessDictionary Load(string aFilePath, cor_tracking.TaskLog aLoadTaskLog) {
            RuntimeCentralBusinessDictionary result = new RuntimeCentralBusinessDictionary();

            try {
                XmlSerializer vSerializer = new XmlSerializer(typeof(RuntimeCentralBusinessDictionary));

                using (XmlReader vReader = XmlReader.Create(aFilePath)) {
                    result = (RuntimeCentralBusinessDictionary)vSerializer.Deserialize(vReader);
                }
            } catch (Exception ex) {
                if (aLoadTaskLog != null) aLoadTaskLog.AddTaskException(ex, cor_tracking.TaskResult.TaskResultCriticality.Error, "");
            }

            return result;
        }
    }
}
