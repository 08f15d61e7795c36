/*
 * Key/value pair read from XML, used in the lists of MediaLight and Region.
 */
using System.Xml.Serialization;

namespace AlmeRen.Core.XmlObjects
{
    [XmlRoot("Item")]
    public class Item
    {
        [XmlElement("Key")]
        public string Key { get; set; }

        private string _value;

        [XmlElement("Value")]
        public string Value
        {
            get { return _value; }
            set
            {
                // Assigning null stores an empty string instead; if the Value element is absent,
                // the setter never runs and Value stays null.
                if (value == null)
                {
                    _value = "";
                }
                else
                {
                    _value = value;
                }
            }
        }

    }
}
