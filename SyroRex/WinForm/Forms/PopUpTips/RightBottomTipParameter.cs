/*
 * Holds the settings that RightBottomTip.Show reads: the form to show, its opening and closing
 * styles, the sleep per animation step, whether and when it closes by itself, and whether hovering
 * interrupts the close. The form can be set only through a constructor. The other settings have
 * public setters and can be changed before Show.
 */
using System.Windows.Forms;

namespace SyroRex.WinForm.Forms.PopUpTips
{ 
    /// 窗体参数类 
    public class RightBottomTipParameter
    {
        private Form form;
        /// 显示窗体对象 
        public System.Windows.Forms.Form Form
        {
            // Show throws when this is null.
            get { return form; }
        }

        private RightBottomTipEffective openStyle;
        /// 窗体打开方式 
        public RightBottomTipEffective OpenStyle
        {
            set { openStyle = value; }
            get { return openStyle; }
        }

        private RightBottomTipEffective closeStyle;
        /// 窗体关闭方式 
        public RightBottomTipEffective CloseStyle
        {
            set { closeStyle = value; }
            get { return closeStyle; }
        }

        /// <summary>
        /// Milliseconds slept between 0.05 opacity steps in the fade animations, not the total fade
        /// time; 200 ms gives about 4 s for a full fade-in.
        /// </summary>
        private int timeOffsetShowEffectiveStyle;
        /// 动画时间间隔(ms) 
        public int TimeOffsetShowEffectiveStyle
        {
            set { timeOffsetShowEffectiveStyle = value; }
            get { return timeOffsetShowEffectiveStyle; }
        }

        private bool autoClose;
        /// 是否自动关闭弹出窗口 
        public bool AutoClose
        {
            set { autoClose = value; }
            get { return autoClose; }
        }

        /// <summary>
        /// Dwell time, counted from the end of the opening animation. It is used only when
        /// AutoClose is true, and hovering restarts it.
        /// </summary>
        private int millisecondClose;
        /// 毫秒自动关闭(AutoClose=true) 
        public int MillisecondClose
        {
            set { millisecondClose = value; }
            get { return millisecondClose; }
        }

        /// <summary>
        /// Has effect only when AutoClose is also true, since the watcher thread is started only in
        /// that case.
        /// </summary>
        private bool interuptAutoClose;
        /// 中断自动关闭操作 
        public bool InteruptAutoClose
        {
            get { return interuptAutoClose; }
            set { interuptAutoClose = value; }
        }

        /// 默认构造 
        /// 要显示的窗体实例(Form1 form1=new Form1()) 
        public RightBottomTipParameter(System.Windows.Forms.Form _form)
        {
            form = _form;

            // Defaults: slide up to open, fade out to close, 200 ms per fade step, and auto-close
            // after 5000 ms, which hovering can interrupt.
            openStyle = RightBottomTipEffective.Style2;
            closeStyle = RightBottomTipEffective.Style1;
            timeOffsetShowEffectiveStyle = 200;//动画时间间隔(ms)
            autoClose = true;
            millisecondClose = 5000;
            interuptAutoClose = true;
        }

        /// 完整构造 
        /// 要显示的窗体实例(Form1 form1=new Form1()) 
        /// 窗体打开方式 
        /// 窗体关闭方式 
        /// 动画时间间隔 
        /// 是否自动关闭 
        /// 毫秒自动关闭(AutoClose=true) 
        /// 是否中断自动关闭 
        public RightBottomTipParameter(System.Windows.Forms.Form _form, RightBottomTipEffective _openStyle, RightBottomTipEffective _closeStyle, int _timeOffsetShowEffectiveStyle, bool _autoClose, int _millisecondClose, bool _interuptAutoClose)
        {
            form = _form;
            openStyle = _openStyle;
            closeStyle = _closeStyle;
            timeOffsetShowEffectiveStyle = _timeOffsetShowEffectiveStyle;
            autoClose = _autoClose;
            millisecondClose = _millisecondClose;
            interuptAutoClose = _interuptAutoClose;
        }
    }
}
