// Stands in for the Windows Media Player type library (WMPLib): only the media, playlist and controls members that
// GarroRa's NewTeachingDialog calls (newMedia, currentPlaylist.appendItem, Ctlcontrols.play).
using System.Collections.Generic;

namespace WMPLib
{
    /// <summary>
    /// 一个媒体项
    /// </summary>
    public interface IWMPMedia
    {
        string sourceURL { get; }
    }

    /// <summary>
    /// 播放列表
    /// </summary>
    public interface IWMPPlaylist
    {
        void appendItem(IWMPMedia newMedia);
    }

    /// <summary>
    /// 播放控制
    /// </summary>
    public interface IWMPControls
    {
        void play();
    }

    internal class WMPMedia : IWMPMedia
    {
        public WMPMedia(string url)
        {
            sourceURL = url;
        }

        public string sourceURL { get; private set; }
    }

    internal class WMPPlaylist : IWMPPlaylist
    {
        public readonly List<IWMPMedia> Items = new List<IWMPMedia>();

        public void appendItem(IWMPMedia newMedia)
        {
            Items.Add(newMedia);
        }
    }
}
