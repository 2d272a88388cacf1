/*
 * Draws a button face from a bitmap embedded in the assembly. The bitmap is loaded once in the
 * constructor with magenta made transparent, then painted centered over the base button on every
 * paint and shifted while the button is down.
 */
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI
{
    public class KeyPadBitmapButton : KeyPadButton
    {
        private string    m_resourceName;
        private Bitmap    m_Bitmap;

        public KeyPadBitmapButton(KeyId keyId, string resourceName)
            : base(keyId)
        {
            m_resourceName = resourceName;

            // The lookup name is the given resource name with a fixed prefix. If no such resource
            // exists, the stream is null, m_Bitmap stays null and OnPaint draws only the base
            // button.
            string resName = "RemoteDisplayLibrary.Resources." + m_resourceName;
            Stream bitmap = GetType().Assembly.GetManifestResourceStream(resName);
            if (bitmap != null)
            {
                m_Bitmap = new Bitmap(bitmap);
                // Pixels of exactly RGB (255, 0, 255) become transparent, so the base button shows
                // through them.
                m_Bitmap.MakeTransparent(Color.FromArgb(255,0,255));
                bitmap.Close();
            }

        }

        /// <summary>
        /// The base paint runs first so the bitmap is drawn on top of the button face.
        /// </summary>
        protected override void OnPaint(PaintEventArgs paintEvntArgs)
        {
            base.OnPaint(paintEvntArgs);
            if (m_Bitmap == null)
            {
                return;
            }

            // Center the bitmap:
            int x = Size.Width >= m_Bitmap.Width ? ( Size.Width - m_Bitmap.Width ) / 2 : 0;
            // For example, a 45-wide bitmap on a 75-wide button starts at x = 15; a bitmap larger
            // than the button starts at 0, and the source rectangle crops it to the button's size.
            int y = Size.Height >= m_Bitmap.Height ? ( Size.Height - m_Bitmap.Height ) / 2 : 0;

            // Compensate if button down:
            x += (IsDown ? 1 : 0);
            y += (IsDown ? 1 : 0);

            // And draw
            paintEvntArgs.Graphics.DrawImage(m_Bitmap, x, y, new Rectangle(new Point(0, 0), new Size(Size.Width, Size.Height)), GraphicsUnit.Pixel);
        }
    }
}
