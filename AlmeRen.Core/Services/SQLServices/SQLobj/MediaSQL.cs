/*
 * SQLite row for one media, keyed by an auto-increment Id; Identifer holds the media code, and
 * categories and region codes are stored as ':'-joined strings.
 */
using SQLite;
using AlmeRen.Core.XmlObjects;
namespace AlmeRen.Core.Services.SQLServices.SQLobj
{
    public class MediaSQL
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Identifer { get; set; }
        public string Name { get; set; }
        public string NameSearch { get; set; }
        public string Categories { get; set; }
        public string RegionCodes { get; set; }
        public string City { get; set; }
        public string PublishingRegion { get; set; }

    }
}
