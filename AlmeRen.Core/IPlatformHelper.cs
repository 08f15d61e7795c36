/*
 * Contract for showing or hiding a progress view and for reading and saving an update date.
 */
using System;
namespace AlmeRen.Core
{
    public interface IPlatformHelper
    {
        void ShowProgressView(string text);
        void HideProgressView();

        DateTime GetUpdateDate();

        void SaveUpdateDate(DateTime date);
    }
}
