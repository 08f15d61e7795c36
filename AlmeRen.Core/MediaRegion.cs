/*
 * XML shape of one media region: a region code and a reach percentage, both read as strings.
 */
using System.Xml.Serialization;

namespace AlmeRen.Core
{
    [XmlRoot("MediaRegion")]
    public class MediaRegion
    {
        
            [XmlElement("RegionCode")]
            public string RegionCode { get; set; }

            [XmlElement("ReachPct")]
            public string ReachPct { get; set; }

    }
}
