/*
 * XML Point element with a name, a description and region code text; Lat and Lng are parsed as
 * doubles, so their text must be in XML number format.
 */
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("Point")]
    public class PointXML
    {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        [XmlElement("Lat")]
        public double Lat { get; set; }

        [XmlElement("Lng")]
        public double Lng { get; set; }

        [XmlElement("RegionCode")]
        public string RegionCode { get; set; }

    }
}
