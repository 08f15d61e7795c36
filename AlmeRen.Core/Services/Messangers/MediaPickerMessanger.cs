/*
 * Defines MvvmCross messenger messages: an internal one carrying a Media and a first-media flag,
 * both set only at construction, and a public SearchViewNeedInput that carries nothing beyond its
 * sender.
 */
using MvvmCross.Plugins.Messenger;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.Services.Messangers
{
    internal class MediaPickerMessanger : MvxMessage
    {
        public Media MediaObj { get; private set; }
        public bool IsFirstMedia { get; private set; }
        public MediaPickerMessanger(object sender, Media media, bool isFirstMedia) : base(sender) { MediaObj = media; IsFirstMedia = isFirstMedia; }
    }

    public class SearchViewNeedInput : MvxMessage
    {
        public SearchViewNeedInput(object sender) : base(sender) { }
    }
}
