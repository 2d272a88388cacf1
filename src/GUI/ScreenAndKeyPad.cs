/*
 * A horizontal split container with the screen display in the top pane and the keypad in the
 * bottom pane. The constructor creates both children at the origin and sizes itself from their
 * natural sizes plus padding and the splitter. It then places the splitter just below the screen.
 * After that, it hooks each pane's Layout event so that each child is resized to fill its pane's
 * client area. ScreenLayout and KeyPadLayout pass their subscriptions through to those same pane
 * events.
 */
using System.Drawing;
using System.Windows.Forms;

using MeltaRel.Common.Exceptions;
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;


namespace MeltaRel.RemoteDisplay.GUI
{
	public class ScreenAndKeyPad : SplitContainer
	{
		public ScreenAndKeyPad(
			RemoteDisplayControl remoteDisplayControl,
            IKeyLabelTable keyLabelTable,
			int left,
			int top,
			bool showFastRotary
		)
		{
            SuspendLayout();
            // Save the remote display control since we'll need it when we're resized.
            m_remoteDisplayControl = remoteDisplayControl;
            // Create the child controls. They will be re-sized and positioned later.
            m_ScreenDisplayer = new ScreenDisplayer(remoteDisplayControl.ScreenReceiver, 0, 0);
            // The keypad is built from the same control that supplies the screen receiver, so the
            // display and the keypad share one session.
            m_KeyPad = new KeyPad(remoteDisplayControl, keyLabelTable, 0, 0, showFastRotary);

            DoubleBuffered = true;

			Name = "ScreenAndKeyPad";
			BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			SplitterWidth = 10;
			Dock = System.Windows.Forms.DockStyle.None;
			Location = new System.Drawing.Point(left, top);
			Orientation = System.Windows.Forms.Orientation.Horizontal;
			Panel1.BackColor = Color.FromArgb(0, 0, 0);
            Panel2.BackColor = Color.FromArgb(0xAB, 0xAB, 0xAB);
            Panel2MinSize = 0;
			Panel1MinSize = 0;
			int padding = 2;
			// Four paddings cover the top and bottom of both panes.
			int height = 4 * padding + SplitterWidth + m_ScreenDisplayer.Height + m_KeyPad.Height;
			int width  = 2 * padding + m_ScreenDisplayer.Width;
			Size = new Size(width, height);
			// The splitter and the paddings add 18, which is even, so this check passes only when
			// the two child heights sum to an even number.
			if(Size.Height%2!=0)
				throw new RuntimeError("Height of control should be even");

			// (10 - 2) / 2 is 4, so a screen height of 240 puts the splitter at 244.
			SplitterDistance = m_ScreenDisplayer.Height + (SplitterWidth - 2) / 2;

			// This is kept so that callers can read back the splitter position set at
			// construction.
			m_DefaultSplitterDistance = SplitterDistance;
            // Add the child controls to the split panes.
            Panel1.Controls.Add(m_ScreenDisplayer);
            Panel2.Controls.Add(m_KeyPad);
            // We need to handle layout events for the child controls.
            Panel1.Layout += Panel1Layout_Internal;
            // These handlers are attached only after both children have been placed in their
            // panes.
            Panel2.Layout += Panel2Layout_Internal;
            ResumeLayout();
		}

		public Size ScreenSize { get { return m_ScreenDisplayer.Size; } }
		public Size KeyPadSize { get { return m_KeyPad.Size; } }
		public int DefaultSplitterDistance { get { return m_DefaultSplitterDistance; } }

		public event LayoutEventHandler ScreenLayout
		{
			add { Panel1.Layout += value; }
			remove { Panel1.Layout -= value;	}
		}

		public event LayoutEventHandler KeyPadLayout
		{
			add { Panel2.Layout += value; }
			remove { Panel2.Layout -= value;	}
		}

        private void UpdateScreenLayout()
        {
            if (m_ScreenDisplayer != null)
            {
                // The screen display takes whatever size the pane has, so moving the splitter
                // resizes the screen.
                m_ScreenDisplayer.Size = this.Panel1.ClientSize;
            }
        }
        private void UpdateKeypadLayout()
        {
            if (m_KeyPad != null)
            {
                m_KeyPad.Size = this.Panel2.ClientSize;
            }
        }

		private int m_DefaultSplitterDistance;
        private KeyPad m_KeyPad;
        private ScreenDisplayer m_ScreenDisplayer;
        private RemoteDisplayControl m_remoteDisplayControl;
        private void Panel1Layout_Internal(object sender, LayoutEventArgs e)
        {
            UpdateScreenLayout();
        }

        private void Panel2Layout_Internal(object sender, LayoutEventArgs e)
        {
            UpdateKeypadLayout();
        }
	}
}
