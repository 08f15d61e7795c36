/*
 * XML region entry: an integer region code plus a List element that holds Item key/value pairs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core
{
    public class Region
    {

        [XmlElement("RegionCode")]
        public int RegionCode { get; set; }

        [XmlArray("List")]
        [XmlArrayItem("Item")]
        public List<Item> List { get; set; }


    }
}
