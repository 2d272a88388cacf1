/*
 * A picture box that shows the latest frame from a ScreenReceiver and reports skipped frames. It
 * attaches itself as an observer when constructed. Each notification carrying a new frame points
 * Image at the receiver's current bitmap, holding a lock on that bitmap, and then invalidates.
 * Painting takes the same lock, so painting and the swap in Notify do not overlap on one bitmap.
 */
using System.Drawing;
using System.Windows.Forms;
using MeltaRel.RemoteDisplay;
using System.Threading;
using MeltaRel.Common.Exceptions;
using MeltaRel.RemoteDisplay.Internal;

namespace MeltaRel.RemoteDisplay.GUI
{
    /// <summary>
    /// Monitor display update activity
    /// </summary>
    public class ScreenDisplayer : PictureBox, IScreenObserver
    {
        public delegate void UpdateSkippedFramesDelegate(uint nrOfSkippedFrames);

        Size m_DefaultSize;
        ScreenReceiver m_ScreenReceiver;
        UpdateSkippedFramesDelegate m_UpdateSkippedFrames = default(UpdateSkippedFramesDelegate);

        public ScreenDisplayer(ScreenReceiver screenReceiver,
                                int left, int top)
        {
            this.Name = "ScreenDisplayer";
            this.DoubleBuffered = true;
            this.Location = new System.Drawing.Point(left, top);
            // The starting 640x480 size is kept as InitialSize. StretchImage scales each frame to
            // whatever size the control has.
            this.Size = new System.Drawing.Size(640, 480);
            this.Cursor = System.Windows.Forms.Cursors.No;

            m_DefaultSize = Size;
            m_UpdateSkippedFrames = default(UpdateSkippedFramesDelegate);

            SizeMode = PictureBoxSizeMode.StretchImage;
            TabIndex = 1;
            TabStop = false;

            m_ScreenReceiver = screenReceiver;
            m_ScreenReceiver.Attach(this);
        }

        public Size InitialSize
        {
            get { return m_DefaultSize; }
        }

        public UpdateSkippedFramesDelegate UpdateSkippedFrames
        {
            get { return m_UpdateSkippedFrames; }
            set { m_UpdateSkippedFrames = value; }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Until the receiver has a frame, the base paint, which draws Image, is skipped.
            if (m_ScreenReceiver.CurrentScreen != default(Bitmap))
            {
                lock (m_ScreenReceiver.CurrentScreen)
                {
                    base.OnPaint(pe);
                }
            }
        }

        public void Notify(ScreenReceiver subject, bool newScreen)
        {
            // Missed-frame notifications arrive with newScreen false. They leave the image alone
            // and only report the count below.
            if (newScreen && m_ScreenReceiver.CurrentScreen != default(Bitmap))
            {
                lock (m_ScreenReceiver.CurrentScreen)
                {
                    // Image is reassigned only when the bitmap object differs. Invalidate still
                    // runs, so new pixels in the same bitmap are redrawn.
                    if (Image != m_ScreenReceiver.CurrentScreen)
                    {
                        Image = m_ScreenReceiver.CurrentScreen;
                    }

                    Invalidate();
                }
            }

            // Runs on the thread that delivered the notification, with the receiver's running
            // count of skipped frames.
            if (UpdateSkippedFrames != default(UpdateSkippedFramesDelegate))
            {
                UpdateSkippedFrames(subject.NumberOfSkippedFrames);
            }
        }

        ~ScreenDisplayer()
        {
            // Removes this control from the receiver's observer set when it is finalized.
            m_ScreenReceiver.Detach(this);
        }
    }
}
