/*
 * Lists the types an object attribute's value can take, from text and numbers to objects, lists
 * and expressions.
 */
using System;
using System.Xml.Serialization;

namespace raldelio.data.objects
{
    [XmlType(TypeName = "ObjectAttributeValueType", Namespace = "http://www.w3.org/2001/dkm.xsd")]
    public enum ObjectAttributeValueType
    {
        /// <summary>
        /// Any and Literal share 0, so an unset value type is Any.
        /// </summary>
        Any = 0,
        Literal = Any,
        Text = 1,
        String = Text,
        Boolean = 2,
        Date = 3,
        Time = 4,
        Integer = 5,
        Integral = Integer,
        Number = 6,
        Decimal = Number,
        Object = 7,
        List = 8,
        Expression = 9
    }
}
