/*
 * Holds a list of strings that XmlSerializer writes as an object.detail root with a values array
 * of value items. It also carries a DbDataQueryAdvanced query, which the component designer
 * serializes by content and which is marked not bindable.
 */
using System.ComponentModel;
using raldelio.data.database;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace raldelio.data.objects
{
    [XmlType(TypeName = "ObjectValueList", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    [XmlRoot(ElementName = "object.detail", Namespace = "http://www.w3.org/2001/dkm.xsd", IsNullable = false)]
    public class ObjectValueList
    {
        private List<string> _values = new List<string>();
        [XmlArray("values")]
        [XmlArrayItem("value")]
        public List<string> Values
        {
            get
            {
                // The two-argument constructor can store null here, so the getter swaps in an
                // empty list and never returns null.
                if (_values == null)
                {
                    _values = new List<string>();
                }
                return _values;
            }
        }


        private DbDataQueryAdvanced _selectQuery;

        [Category("F4bz")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Bindable(false)]
        public DbDataQueryAdvanced SelectQuery
        {
            get { return _selectQuery; }
            set { _selectQuery = value; }
        }

        public ObjectValueList()
        {
        }

        public ObjectValueList(List<string> someValues, DbDataQueryAdvanced aDbDataQueryAdvanced)
        {
            // Keeps the caller's list object itself, so later changes made through either
            // reference show up in both.
            _values = someValues;
            _selectQuery = aDbDataQueryAdvanced;
        }
    }
}
