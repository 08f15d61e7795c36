/*
 * Body of a TS reply with optional MediaSearch, MediaLight and RegionList sections;
 * DetailViewModel treats a missing MediaLight as a failure.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("Response")]
    public  class Response
    {
        [XmlElement("MediaSearch")]
        public MediaSearch MediaSearch { get; set; }

        [XmlElement("MediaLight")]
        public  MediaLight MediaLight { get; set; }

        [XmlArray("RegionList")]
        [XmlArrayItem("Region")]
        public List<Region> RegionList { get; set; }


    }
}
