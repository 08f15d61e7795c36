/*
 * Search result holding a MediaList of Media elements and a GeoData element that carries a
 * municipality.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("MediaSearch")]
    public class MediaSearch
    {
        [XmlArray("MediaList")]
        [XmlArrayItem("Media")]
        public List<Media> MediaList { get; set; }


        [XmlElement("GeoData")]
        public GeoData GeoData { get; set; }


    }
}
