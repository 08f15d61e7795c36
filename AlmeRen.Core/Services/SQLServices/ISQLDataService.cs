using System.Collections.Generic;
using AlmeRen.Core.Services.SQLServices.SQLobj;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.Services.SQLServices
{
    /// <summary>
    /// Local store for media outlets, their region reach and region details.
    /// </summary>
    public interface ISQLDataService
    {

        /// <summary>
        /// Adds the media outlets and their region reach rows.
        /// </summary>
        void InsertaAll(List<Media> medias);
        void Update(MediaSQL mediasql);
        void Delete(MediaSQL mediaSql);
        void DeleteAll();

        List<Media> GetAll();
        List<Media> GetAllFromSearchStringWithCategory(string search, string category);
        List<Media> GetAllMediaFromCity(string search);
        /// <summary>
        /// Matches regionId as a substring of each media's joined region codes.
        /// </summary>
        List<Media> GetAllMediaFromRegionId(string regionId);


        int CountMedia { get; }     //Returns the number of medias from SQLite
        bool HasDownloadMedia { get; set; }

        int CountRegion { get; }   //Returns the number of regions from SQLite
        bool HasDownloadRegion { get; set; }

        /// <summary>
        /// Stores each region's key/value items as separate rows.
        /// </summary>
        void InsertRegions(List<Region> regions);
        void DeleteRegions();
        Region GetRegionWithId(int id); //Returns the correct region with id
    }
}
