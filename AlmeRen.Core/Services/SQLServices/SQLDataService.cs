/*
 * Stores downloaded medias and regions in SQLite and runs searches over them. The constructor
 * takes the connection and creates the MediaSQL, RegionSQL and MediaRegionSQL tables, so later
 * calls find them. InsertaAll splits each Media into one MediaSQL row and one MediaRegionSQL row
 * per region, linked by the media code in Identifer. Searches build LIKE patterns over lowercased,
 * NormilizeString-processed text or ':'-joined code lists and return slim Media objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeRen.Core.Services.SQLServices.SQLobj;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.Services.SQLServices
{
    public class SQLDataService : ISQLDataService
    {
        /// <summary>
        /// One connection, taken in the constructor, shared by every insert, delete and query in
        /// this class.
        /// </summary>
        private readonly SQLite.SQLiteConnection _connection;
        private readonly ITalvitiaHelper _talvitiaHelper;
        public SQLDataService(ISqliteConnectionService factory, ITalvitiaHelper wemfhelper)
        {
            _connection = factory.GetAsyncConnection();
            _connection.CreateTable<MediaSQL>();
            _connection.CreateTable<RegionSQL>();
            _connection.CreateTable<MediaRegionSQL>();
            _talvitiaHelper = wemfhelper;
        }



        /// <summary>
        /// Builds every row in memory before writing, so a null MediaName, City, PublishingRegion
        /// or list throws before anything is stored; region rows are written first, then media
        /// rows, each batch in its own transaction.
        /// </summary>
        public void InsertaAll(List<Media> medias)
        {
            List<MediaSQL> tempMediaSQl = new List<MediaSQL>();
            List<MediaRegionSQL> tempMediaRegionSQL = new List<MediaRegionSQL>();
            foreach (Media item in medias)
            {
                MediaSQL mediaSql = new MediaSQL();
                mediaSql.Identifer = item.MediaCode;
                mediaSql.Name = item.MediaName;
                mediaSql.NameSearch = _talvitiaHelper.NormilizeString(item.MediaName.ToLower());
                mediaSql.City = _talvitiaHelper.NormilizeString(item.City.ToLower());
                // Example: categories "news" and "sport" become "news:sport"; the searches wrap
                // this in ':' to match whole codes.
                mediaSql.Categories = String.Join(":", item.CategoryList.Select(c => c));
                mediaSql.RegionCodes = String.Join(":", item.MediaRegionList.Select(c => c.RegionCode));
                mediaSql.PublishingRegion = item.PublishingRegion.ToLower();
                foreach (var itemRegion in item.MediaRegionList)
                {
                    MediaRegionSQL sqlRegion = new MediaRegionSQL();
                    sqlRegion.RegionCode = itemRegion.RegionCode;
                    sqlRegion.ReachPct = itemRegion.ReachPct;
                    // Links the region row to its media by media code, the key
                    // GetMediaRegionListWithIdentifer queries on.
                    sqlRegion.Identifer = item.MediaCode;
                    tempMediaRegionSQL.Add(sqlRegion);
                }
                tempMediaSQl.Add(mediaSql);
            }

            InsertMediaRegions(tempMediaRegionSQL);
            _connection.InsertAll(tempMediaSQl, true);


        }

        void InsertMediaRegions(List<MediaRegionSQL> mediaRegionSQL)
        {
            _connection.InsertAll(mediaRegionSQL, true);
        }


        public void Update(MediaSQL mediasql)
        {
            _connection.Update(mediasql);
        }
        public void Delete(MediaSQL mediaSql)
        {
            _connection.Delete(mediaSql);
        }
        public void DeleteAll()
        {
            // Query runs the DELETE statements; RegionSQL rows are kept and are cleared only by
            // DeleteRegions.
            _connection.Query<MediaSQL>("DELETE FROM MediaSQL");
            _connection.Query<MediaRegionSQL>("DELETE FROM MediaRegionSQL");
        }

        public List<Media> GetAll()
        {
            // Reads every row and maps only Name and Identifer, so other Media fields stay unset.
            return _connection.Table<MediaSQL>().ToList().Select(item => new Media() { MediaName = item.Name, MediaCode = item.Identifer }).ToList();
        }

        public List<Media> GetAllMediaFromCity(string city)
        {
            // City was stored lowercased and passed through NormilizeString, so the search text
            // gets the same steps and is wrapped in "%" for a substring match.
            city = "%" + _talvitiaHelper.NormilizeString(city.ToLower()) + "%";
            var list = _connection.Query<MediaSQL>("SELECT Identifer, Name FROM MediaSQL WHERE City like ? ORDER BY name COLLATE NOCASE", city).Select(item => new Media() { MediaName = item.Name, MediaCode = item.Identifer }).ToList();

            MCLog.LOG("City : " + list.Count.ToString());
            return list;
        }

        public List<Media> GetAllMediaFromRegionId(string regionId)
        {
            // The joined codes are wrapped in ":" so the pattern matches one whole code, and "1"
            // does not match a row with "12:34".
            regionId = "%:" + regionId.ToLower() + ":%";
            var list = new List<Media>();
            // All columns are selected here because PublishingRegion is copied into the result.
            foreach (var item in _connection.Query<MediaSQL>("SELECT * FROM MediaSQL WHERE ':' || RegionCodes || ':' like ? ORDER BY name COLLATE NOCASE", regionId))
            {
                var tempMedia = new Media();
                tempMedia.MediaName = item.Name;
                tempMedia.MediaCode = item.Identifer;
                tempMedia.PublishingRegion = item.PublishingRegion;
                // Stripping the "%" and ":" gives back the lowercased region code that was asked for.
                tempMedia.RegionCodeClicked = regionId.Trim('%', ':');
                // One more query per matched media finds the reach for the asked region; if no
                // region code matches, RegionReachProcent stays unset.
                foreach (var reg in GetMediaRegionListWithIdentifer(item.Identifer))
                {
                    if (reg.RegionCode.Equals(tempMedia.RegionCodeClicked))
                    {
                        // Turns a decimal comma into a dot, e.g. "12,5" becomes "12.5".
                        tempMedia.RegionReachProcent = reg.ReachPct.Replace(",", ".");
                        break;
                    }
                }

                list.Add(tempMedia);
            }
            return list;
        }

        List<MediaRegion> GetMediaRegionListWithIdentifer(string id)
        {
            return _connection.Query<MediaRegionSQL>("SELECT * FROM MediaRegionSQL WHERE Identifer=?", id).Select(item => new MediaRegion() { RegionCode = item.RegionCode, ReachPct = item.ReachPct }).ToList();

        }




        public List<Media> GetAllFromSearchStringWithCategory(string search, string category)
        {
            // Matches NameSearch, which was stored through the same lowercasing and
            // NormilizeString; a null search or category throws here before any query runs.
            search = "%" + _talvitiaHelper.NormilizeString(search.ToLower()) + "%";
            category = category.ToLower();
            // An empty category matches every row; any other value must match one whole code of
            // the joined Categories, wrapped in ":".
            if (category == "")
            {
                category = "%" + category.ToLower() + "%";
            }
            else
            {
                // Example: "News" becomes "%:news:%", which matches ":sport:news:" but not
                // ":newsroom:".
                category = "%:" + category + ":%";
            }
            return _connection.Query<MediaSQL>("SELECT Identifer, Name FROM MediaSQL WHERE NameSearch like ? and ':' || Categories || ':' like ? ORDER BY name COLLATE NOCASE", search, category).Select(item => new Media() { MediaName = item.Name, MediaCode = item.Identifer }).ToList();

        }


        public int CountMedia { get { return _connection.Table<MediaSQL>().Count(); } }
        /// <summary>
        /// In-memory flags only, not stored in SQLite, so each new instance starts them as false.
        /// </summary>
        public bool HasDownloadMedia { get; set; }

        /// <summary>
        /// RegionSQL holds one row per key/value item, so this counts items, not regions.
        /// </summary>
        public int CountRegion { get { return _connection.Table<RegionSQL>().Count(); } }
        public bool HasDownloadRegion { get; set; }

        /// <summary>
        /// Writes one RegionSQL row per Item, repeating the region code: region 5 with items A and
        /// B gives two rows, and an empty List gives none.
        /// </summary>
        public void InsertRegions(List<Region> regions)
        {
            var sqlList = new List<RegionSQL>();
            foreach (Region item in regions)
            {
                foreach (Item itemReg in item.List)
                {
                    RegionSQL sql = new RegionSQL();
                    sql.RegionCode = item.RegionCode;
                    sql.Key = itemReg.Key;
                    sql.Value = itemReg.Value;
                    sqlList.Add(sql);
                }


            }

            _connection.InsertAll(sqlList, true);
        }
        public void DeleteRegions()
        {
            _connection.Query<RegionSQL>("DELETE FROM RegionSQL");
        }

        /// <summary>
        /// Rebuilds a Region from its key/value rows; an id with no rows still returns a Region
        /// with that code and an empty List, never null.
        /// </summary>
        public Region GetRegionWithId(int id)
        {
            var region = new Region();
            region.List = new List<Item>();
            foreach (var item in _connection.Query<RegionSQL>("SELECT * FROM RegionSQL WHERE RegionCode=?", id))
            {
                var tempItem = new Item();
                tempItem.Key = item.Key;
                tempItem.Value = item.Value;
                region.List.Add(tempItem);
            }
            region.RegionCode = id;
            return region;
        }
    }
}
