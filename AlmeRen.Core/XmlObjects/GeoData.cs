/*
 * GeoData element whose Municipality comes from an XML attribute, not a child element.
 */
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("GeoData")]
    public class GeoData
    {
        [XmlAttribute("Municipality")]
        public string Municipality { get; set; }
    }
}
