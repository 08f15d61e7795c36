/*
 * SQLite row that stores one key/value pair for an integer region code, with an auto-increment Id.
 */
using SQLite;

namespace AlmeRen.Core
{
    public class RegionSQL
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int RegionCode { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
 }
