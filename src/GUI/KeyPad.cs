/*
 * Builds the remote-display key panel. Twelve button groups are created in a fixed order, and each
 * is placed from the positions and sizes of groups created before it inside a 640-wide panel. All
 * groups share the KeyTransmitter taken from the RemoteDisplayControl and one label table. The
 * size reached at the end of construction becomes the reference size. Whenever a Layout event
 * finds the panel size changed, every group is handed the width and height ratios to that
 * reference.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using MeltaRel.RemoteDisplay.GUI.KeyGroup;
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI
{
    public class KeyPad : Panel
    {
        /// <summary>
        /// Every group in the order added; the same list is used to add the child controls and to
        /// pass scale factors on a resize.
        /// </summary>
        private List<KeyPadButtonGroup>     m_KeyGroups;
        /// <summary>
        /// Panel size fixed at the end of construction and never changed afterwards; it is the
        /// denominator of both scale factors.
        /// </summary>
        private Size                        m_DefaultSize;

        private SoftKeys                    m_SoftKeys;
        private DirectKeys                  m_DirectKeys;
        private MenuKeys                    m_MenuKeys;
        private NumericKeysRow0             m_NumericKeysRow0;
        private NumericKeysRow1             m_NumericKeysRow1;
        private NumericKeysRow2             m_NumericKeysRow2;
        private NumericKeysRow3             m_NumericKeysRow3;
        private ControlKeys                 m_ControlKeys;
        private Menu2Keys                   m_Menu2Keys;
        private ArrowKeys                   m_ArrowKeys;
        private RotaryKeys                  m_RotaryKeys;
        private PresetKeyGroup              m_PresetKeyGroup;

        /// <summary>
        /// Last size scale factors were computed for; it starts at (0,0), so the first Layout event
        /// always scales, even at the default size with factors 1.0, 1.0.
        /// </summary>
        private Size                        m_currentSize;

        public KeyPad(RemoteDisplayControl remoteDisplayControl, IKeyLabelTable keyTable, int left, int top, bool showFastRotary)
            :base()
        {
            // Layout stays suspended while the groups are created and added, and the Layout
            // handler is attached only after that.
            SuspendLayout();
            DoubleBuffered = true;

            KeyTransmitter keyTransmitter = remoteDisplayControl.KeyTransmitter;

            Name = "KeyPad";
            Location = new System.Drawing.Point(left, top);
            
            // The left column is stacked top-down: soft keys at y = 1, then each group starts at
            // the previous group's Y plus its height.
            m_SoftKeys = new SoftKeys(       keyTransmitter, keyTable, 0, 1);
            m_DirectKeys = new DirectKeys(   keyTransmitter, keyTable, 0, m_SoftKeys.Location.Y + m_SoftKeys.Size.Height);
            m_MenuKeys = new MenuKeys(       keyTransmitter, keyTable, 0, m_DirectKeys.Location.Y + m_DirectKeys.Size.Height );
            // The numeric rows and control keys form a second column whose X is the right edge of
            // the menu keys, each row stacked under the previous one.
            m_NumericKeysRow0 = new NumericKeysRow0(keyTransmitter, keyTable, m_MenuKeys.Location.X + m_MenuKeys.Size.Width, m_MenuKeys.Location.Y);
            m_NumericKeysRow1 = new NumericKeysRow1(keyTransmitter, keyTable, m_MenuKeys.Location.X + m_MenuKeys.Size.Width, m_NumericKeysRow0.Location.Y + m_NumericKeysRow0.Size.Height);
            m_NumericKeysRow2 = new NumericKeysRow2(keyTransmitter, keyTable, m_MenuKeys.Location.X + m_MenuKeys.Size.Width, m_NumericKeysRow1.Location.Y + m_NumericKeysRow1.Size.Height);
            m_NumericKeysRow3 = new NumericKeysRow3(keyTransmitter, keyTable, m_MenuKeys.Location.X + m_MenuKeys.Size.Width, m_NumericKeysRow2.Location.Y + m_NumericKeysRow2.Size.Height);
            m_ControlKeys = new ControlKeys(keyTransmitter, keyTable, m_MenuKeys.Location.X + m_MenuKeys.Size.Width, m_NumericKeysRow3.Location.Y + m_NumericKeysRow3.Size.Height);
            // The right column sits at the direct keys' X plus 640 − 75 − 5 = 560: menu-2 keys
            // under the direct keys, and the preset key level with the control keys.
            m_Menu2Keys = new Menu2Keys(keyTransmitter, keyTable, m_DirectKeys.Location.X + 640 - 75 - 5, m_DirectKeys.Location.Y + m_DirectKeys.Size.Height);
            m_PresetKeyGroup = new PresetKeyGroup(keyTransmitter, keyTable, m_DirectKeys.Location.X + 640 - 75 - 5 , m_ControlKeys.Location.Y);

            double arrowWidth = 45.0;
            double arrowHeight = 44.0;

            // The −1 and +1 cancel, so margin is the horizontal gap from the numeric rows' right
            // edge to the menu-2 keys' X plus their LeftMargin.
            double margin = (m_Menu2Keys.Location.X + m_Menu2Keys.LeftMargin - 1) - (m_NumericKeysRow0.Location.X + m_NumericKeysRow0.Size.Width) + 1.0;

            // Three 45-wide by two 44-high arrow cells give a 135 × 88 group.
            Size arrowKeyGroupSize = new Size(
                (int)(arrowWidth * 3),
                (int)(arrowHeight * 2));

            // Centers the arrow group in that gap, for example a 200 gap gives right edge + (200 −
            // 135) / 2 = +32.5, truncated to 32. Its bottom is aligned with the bottom of the
            // control keys.
            double arrowPosX = (m_NumericKeysRow0.Location.X + m_NumericKeysRow0.Size.Width) + ((margin - arrowKeyGroupSize.Width) / 2);
            
            Point arrowKeyPosition = new Point(
                (int)arrowPosX, 
                m_ControlKeys.Location.Y + m_ControlKeys.Size.Height - arrowKeyGroupSize.Height);

            m_ArrowKeys = new ArrowKeys(keyTransmitter, keyTable, arrowKeyPosition, arrowKeyGroupSize);

            // The 225 × 44 rotary strip is centered horizontally on the arrow group, since the
            // group's half width minus 112 gives its left. It is also centered vertically between
            // the bottom of the direct keys and the top of the arrows; the −1 and +1 cancel there
            // too.
            Size rotaryKeySize = new Size(225, (int)arrowHeight);
            Point rotaryKeyPos = new Point(
                m_ArrowKeys.Location.X + (int)(m_ArrowKeys.Size.Width / 2.0) - (int)(rotaryKeySize.Width / 2.0),
                m_DirectKeys.Location.Y + m_DirectKeys.Size.Height + (int)((m_ArrowKeys.Location.Y - 1 - (m_DirectKeys.Location.Y + m_DirectKeys.Size.Height) + 1 - rotaryKeySize.Height) / 2.0));

            m_RotaryKeys = new RotaryKeys(keyTransmitter, keyTable, rotaryKeyPos, rotaryKeySize, showFastRotary);

            // Width is fixed at 640, and height is the control keys' bottom plus a 3-pixel strip.
            Size = new Size(640, m_ControlKeys.Location.Y + m_ControlKeys.Size.Height+3);

            m_DefaultSize = Size;

            m_KeyGroups = new List<KeyPadButtonGroup>();
            m_KeyGroups.Add(m_SoftKeys);
            m_KeyGroups.Add(m_DirectKeys);
            m_KeyGroups.Add(m_MenuKeys);
            m_KeyGroups.Add(m_NumericKeysRow0);
            m_KeyGroups.Add(m_NumericKeysRow1);
            m_KeyGroups.Add(m_NumericKeysRow2);
            m_KeyGroups.Add(m_NumericKeysRow3);
            m_KeyGroups.Add(m_ControlKeys);
            m_KeyGroups.Add(m_Menu2Keys);
            m_KeyGroups.Add(m_ArrowKeys);
            m_KeyGroups.Add(m_RotaryKeys);
            m_KeyGroups.Add(m_PresetKeyGroup);

            foreach (KeyPadButtonGroup keyGroup in m_KeyGroups)
            {
                Controls.Add(keyGroup);
            }

            Layout += new LayoutEventHandler(OnLayoutChanged);

            ResumeLayout(false);
        }

        public Size InitialSize
        {
            get { return m_DefaultSize; }
        }
        
        /// <summary>
        /// Compares with the last handled size, so Layout events that keep the size skip the loop.
        /// The factors are ratios to the initial size, not to the previous one; for example, a
        /// panel widened from 640 to 960 passes scaleX = 1.5 to every group.
        /// </summary>
        private void UpdateLayout()
        {
            Size currentSize   = Size;

            if (!currentSize.Equals(m_currentSize))
            {
                m_currentSize = currentSize;

                double scaleX = (double)currentSize.Width / ((double)m_DefaultSize.Width);
                double scaleY = (double)currentSize.Height / ((double)m_DefaultSize.Height);

                foreach (KeyPadButtonGroup keyGroup in m_KeyGroups)
                {
                    keyGroup.Scale( scaleX, scaleY );
                }
            }
        }

        private void OnLayoutChanged(object sender, LayoutEventArgs e)
        {
            UpdateLayout();
        }
    }
}
