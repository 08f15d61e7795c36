/*
 * XML Category element with a single string Value child.
 */
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("Category")]
    public class Category
    {
            [XmlElement("Value")]
            public string Value { get; set; }

    }
}
