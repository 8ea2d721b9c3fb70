// Stands in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control, which Mono cannot host.
// Only what GarroRa's NewTeachingDialog uses: OcxState, URL, newMedia, currentPlaylist, Ctlcontrols and
// ISupportInitialize. It decodes no media: it keeps the playlist and the current URL and draws the name of the
// file being played.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly WMPPlaylist _playlist = new WMPPlaylist();
        private readonly PlayerControls _controls;
        private string _url;
        private bool _playing;

        public AxWindowsMediaPlayer()
        {
            _controls = new PlayerControls(this);
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// 设计器保存的控件状态，这里只保存不解释
        /// </summary>
        [Browsable(false)]
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// 当前媒体；换媒体时停止播放
        /// </summary>
        public string URL
        {
            get { return _url; }
            set
            {
                _url = value;
                _playing = false;
                Invalidate();
            }
        }

        public IWMPPlaylist currentPlaylist
        {
            get { return _playlist; }
        }

        public IWMPControls Ctlcontrols
        {
            get { return _controls; }
        }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new WMPMedia(bstrURL);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(_url))
            {
                return;
            }
            var text = (_playing ? "正在播放：" : "") + Path.GetFileName(_url);
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        private class PlayerControls : IWMPControls
        {
            private readonly AxWindowsMediaPlayer _owner;

            public PlayerControls(AxWindowsMediaPlayer owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// 播放当前媒体；没有媒体时不做任何事
            /// </summary>
            public void play()
            {
                if (string.IsNullOrEmpty(_owner._url))
                {
                    return;
                }
                _owner._playing = true;
                _owner.Invalidate();
            }
        }
    }
}
