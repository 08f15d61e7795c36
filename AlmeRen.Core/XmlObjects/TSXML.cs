/*
 * Root TS element that wraps the single Response which callers read into.
 */
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("TS")]
    public class TSXML
    {
        [XmlElement("Response")]
        public Response Response { get; set; }

    }
}
