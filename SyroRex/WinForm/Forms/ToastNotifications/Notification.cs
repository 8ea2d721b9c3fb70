/*
 * Shows toast notifications as borderless, top-most forms at the bottom-right of the primary
 * working area, stacked above one another. A static list records open toasts in opening order.
 * Each new toast pushes the earlier ones up by its height plus 3 pixels, and a closing toast lets
 * the toasts opened before it move back down. Show records the current foreground window so that
 * activation before the first Shown can hand focus back. A timer, or a click on the form or its
 * text, closes the toast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Properties;
using SyroRex.WinForm.Forms.Anims;

namespace SyroRex.WinForm.Forms.ToastNotifications
{
    public class Notification : Form
    {
        /// <summary>
        /// Shared by every toast, in the order each one loaded. The oldest is first and sits
        /// highest on screen.
        /// </summary>
        private static readonly List<Notification> OpenNotifications = new List<Notification>();

        private bool _allowFocus;
        private readonly FormAnimator _animator;
        private IntPtr _currentForegroundWindow;
        private Timer lifeTimer;
        private Label labelBody;
        private PictureBox pictureBox1;
        private Panel panel1;
        private IContainer components = null;

        public Notification(string content, int duration, FormAnimator.AnimationMethod animation,
            FormAnimator.AnimationDirection direction, IconType iconType)
        {
            InitializeComponent();
            // Duration is given in seconds. A negative value becomes int.MaxValue milliseconds,
            // about 24.8 days, so the timer effectively never fires; for example, 2 becomes 2000
            // ms.
            if (duration < 0) duration = int.MaxValue;
            else duration *= 1000;
            lifeTimer.Interval = duration;
            labelBody.Text = content;

            // The animator is created with this form and a value of 200; Notification_Shown later
            // changes its Duration and Direction.
            _animator = new FormAnimator(this, animation, direction, 200);
            // Icon types not listed keep the designer's default information image.
            switch (iconType)
            {
                case IconType.Information:
                    pictureBox1.BackgroundImage = Resources.information;
                    break;
                case IconType.Warning:
                    pictureBox1.BackgroundImage = Resources.exclamation;
                    break;
                case IconType.Success:
                    pictureBox1.BackgroundImage = Resources.check;
                    break;
            }
        }

        public static void ShowNotify(string content, int? durationSecond = null)
        {
            ShowNotify(content, IconType.Information, durationSecond);
        }

        public static void ShowNotify(string content, IconType iconType = IconType.Information, int? durationSecond = null)
        {
            // With no duration given, the toast stays 2 seconds and slides in with direction Left.
            new Notification(content, durationSecond ?? 2, FormAnimator.AnimationMethod.Slide,
                                                FormAnimator.AnimationDirection.Left, iconType).Show();
        }


        /// <summary>
        /// 显示窗体
        /// </summary>
        public new void Show()
        {
            // Get the window that should remain active
            _currentForegroundWindow = NativeMethods.GetForegroundWindow();

            base.Show();
        }

        private void Notification_Load(object sender, EventArgs e)
        {
            // A new toast takes the bottom-right slot, and each open toast moves up by this
            // toast's height plus a 3-pixel gap. For example, with two toasts 94 pixels high
            // already open, they move up 97 pixels each.
            Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - Width,
                                 Screen.PrimaryScreen.WorkingArea.Height - Height);

            foreach (var openNotification in OpenNotifications)
            {
                openNotification.Top -= Height + 3;
            }
            OpenNotifications.Add(this);

            lifeTimer.Start();
        }


        /// <summary>
        /// Until Shown has run, any activation of this toast gives the foreground back to the
        /// window captured in Show.
        /// </summary>
        private void Notification_Activated(object sender, EventArgs e)
        {
            // Release the lock 
            if (!_allowFocus)
            {
                NativeMethods.SetForegroundWindow(_currentForegroundWindow);
            }
        }

        private void Notification_Shown(object sender, EventArgs e)
        {
            // From here on the toast may keep focus. The animator's duration is set to 0 and its
            // direction to Down.
            _allowFocus = true;
            _animator.Duration = 0;
            _animator.Direction = FormAnimator.AnimationDirection.Down;
        }

        /// <summary>
        /// Only toasts opened before this one sit above it, so only they move down one slot; the
        /// loop stops at this toast. For example, with A, B and C open, closing B moves A down and
        /// leaves C in place.
        /// </summary>
        private void Notification_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var openNotification in OpenNotifications)
            {
                if (openNotification == this) break;
                openNotification.Top += Height + 3;
            }
            OpenNotifications.Remove(this);
        }

        /// <summary>
        /// The timer interval is set from the duration, so the first tick closes the toast.
        /// </summary>
        private void lifeTimer_Tick(object sender, EventArgs e)
        {
            Close();
        }

        private void Notification_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void labelTitle_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void labelRO_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Notification));
            lifeTimer = new Timer(components);
            labelBody = new Label();
            panel1 = new Panel();
            pictureBox1 = new PictureBox();
            panel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lifeTimer
            // 
            lifeTimer.Tick += new EventHandler(lifeTimer_Tick);
            // 
            // labelBody
            // 
            labelBody.BackColor = Color.Transparent;
            labelBody.Font = new Font("宋体", 9.7f, FontStyle.Regular, GraphicsUnit.Point, 134);
            labelBody.ForeColor = Color.White;
            labelBody.Location = new Point(93, 19);
            labelBody.Margin = new Padding(4, 0, 4, 0);
            labelBody.Name = "labelBody";
            labelBody.Size = new Size(369, 51);
            labelBody.TabIndex = 0;
            labelBody.Text = "111内容内容内容内容内容内容，内容内容内容内容内容内容内容内容111，222，333,44,55,66,77,88";
            labelBody.TextAlign = ContentAlignment.MiddleLeft;
            labelBody.Click += new EventHandler(labelRO_Click);
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(31, 31, 31);
            panel1.Controls.Add(pictureBox1);
            panel1.Controls.Add(labelBody);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(1, 1);
            panel1.Margin = new Padding(4);
            panel1.Name = "panel1";
            panel1.Size = new Size(478, 92);
            panel1.TabIndex = 2;
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImage = Resources.information;
            pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox1.Location = new Point(24, 19);
            pictureBox1.Margin = new Padding(4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(55, 55);
            pictureBox1.TabIndex = 1;
            pictureBox1.TabStop = false;
            // 
            // Notification
            // 
            AutoScaleDimensions = new SizeF(8f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(72, 72, 72);
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(480, 94);
            ControlBox = false;
            Controls.Add(panel1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            Name = "Notification";
            Padding = new Padding(1);
            ShowIcon = false;
            ShowInTaskbar = false;
            TopMost = true;
            Activated += new EventHandler(Notification_Activated);
            FormClosed += new FormClosedEventHandler(Notification_FormClosed);
            Load += new EventHandler(Notification_Load);
            Shown += new EventHandler(Notification_Shown);
            Click += new EventHandler(Notification_Click);
            panel1.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
