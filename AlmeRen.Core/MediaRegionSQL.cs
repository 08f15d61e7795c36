/*
 * SQLite row that pairs Identifer with a region code and a reach percentage; Id auto-increments.
 */
using System;
using SQLite;

namespace AlmeRen.Core
{

    public class MediaRegionSQL
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public String Identifer { get; set; }
        public String RegionCode { get; set; }
        public String ReachPct { get; set; }
    }

}
