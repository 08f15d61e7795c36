/*
 * Contract for the media data flow: checking whether a latest-update date needs an update,
 * downloading medias and regions, fetching one media as TSXML, and reading saved medias, regions
 * and whether data is saved.
 */
using System;
using System.Threading.Tasks;
using AlmeRen.Core.XmlObjects;
using System.Collections.Generic;

namespace AlmeRen.Core.Services
{
    public interface IMediaService
    {

        Task<bool> GetRevisonDateNeedsUpdate(DateTime latestUpdate);
        Task<bool> DownloadMedias();
        Task<bool> DownLoadRegions();
        Task<TSXML> DownloadMediaWithId(string mediaId);
        List<Media> GetSavedMedias();
        Region GetRegionFromID(int id);

        bool IsDataSaved();

    }
}
