/*
 * Light media detail: a list of key/value Items, a cover URL and TSInfo text; DetailViewModel
 * shows the list and the TSInfo.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
        [XmlRoot("MediaLight")]
        public  class MediaLight
        {
        [XmlArray("List")]
        [XmlArrayItem("Item")]
        public List<Item> List { get; set; }

        [XmlElement("MediaCoverUrl")]
        public string MediaCoverUrl { get; set; }

        [XmlElement("TSInfo")]
        public string TSInfo { get; set; }

    }
}
