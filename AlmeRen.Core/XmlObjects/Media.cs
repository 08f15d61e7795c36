/*
 * XML shape of one media record. MainViewModel uses MediaCode to navigate to a comparison and
 * MediaName as the title of a compare button.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("Media")]
    public class Media
    {
        [XmlElement("MediaCode")]
        public string MediaCode { get; set; }

        [XmlElement("MediaName")]
        public string MediaName { get; set; }

        [XmlElement("City")]
        public string City { get; set; }

        [XmlElement("Coverage")]
        public string Coverage { get; set; }

        /// <summary>
        /// Each Category child is taken as plain text into a string, not mapped to the Category
        /// class.
        /// </summary>
        [XmlArray("CategoryList")]
        [XmlArrayItem("Category")]
        public List<String> CategoryList { get; set; }

        /// <summary>
        /// Each MediaRegion child maps to a MediaRegion whose code and reach are strings.
        /// </summary>
        [XmlArray("MediaRegionList")]
        [XmlArrayItem("MediaRegion")]
        public List<MediaRegion> MediaRegionList { get; set; }

        [XmlElement("PublishingRegion")]
        public string PublishingRegion { get; set; }

        [XmlElement("RegionCodeClicked")]
        public string RegionCodeClicked { get; set; }

        [XmlElement("RegionReachProcent")]
        public string RegionReachProcent { get; set; }

    }
   
}
