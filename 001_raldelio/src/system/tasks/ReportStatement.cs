using System.Xml.Serialization;

namespace raldelio.system.tasks
{
    /// <summary>
    /// Tells where the report of a task is and what kind of report it is.
    /// </summary>
    [XmlType("ReportStatement", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlInclude(typeof(ReportStatement_Check))]
    public class ReportStatement
    {
        [XmlType("BasicReportKind", Namespace = "http://www.w3.org/2001/dkm.xsd")]
        public enum BasicReportKind
        {
            None,
            Link,
            Check
        }

        public ReportStatement()
        {
        }

        public ReportStatement(BasicReportKind aReportKind)
        {
            ReportKind = aReportKind;
        }

        [XmlElement("reportKind")]
        public BasicReportKind ReportKind { get; set; }

        [XmlElement("reportFilePath")]
        public string ReportFilePath { get; set; }
    }

    /// <summary>
    /// The report of a check: the report file and the file that was checked.
    /// </summary>
    [XmlType("ReportStatement_Check", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public class ReportStatement_Check : ReportStatement
    {
        public ReportStatement_Check()
        {
        }

        public ReportStatement_Check(string aReportFilePath, string aCheckedFilePath) : base(BasicReportKind.Check)
        {
            ReportFilePath = aReportFilePath;
            CheckedFilePath = aCheckedFilePath;
        }

        [XmlElement("checkedFilePath")]
        public string CheckedFilePath { get; set; }
    }
}
