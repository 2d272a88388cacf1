/*
 * A panel that stacks its keys in one row or column with a fixed key size, gap and margins. The
 * constructor stores the layout values plus an unscaled copy of each. With the initializing flag
 * set, it then calls the subclass's AddKeys, positions every key and sizes the panel to fit. It
 * records that size and location as the initial ones. Scale later recomputes the layout from the
 * unscaled copies, so repeated scaling does not compound, and then repositions the keys.
 */
using MeltaRel.Common.Exceptions;
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MeltaRel.RemoteDisplay.GUI
{
    /// <summary>
    /// Panel with buttons stacked either vertically or horizontally
    /// </summary>
    public abstract class KeyPadButtonVector : KeyPadButtonGroup
    {
        public enum VectorOrientation
        {
            Horizontal,
            Vertical,
        }

        /// <summary>
        /// True only during the constructor's AddKeys call. AddKey throws while it is false, so no
        /// key can be added once layout is done.
        /// </summary>
        bool m_IsInitializing = false;
        /// <summary>
        /// LayoutAllKeys indexes m_KeyList from 0 to this count minus one, so AddKeys must add at
        /// least this many keys.
        /// </summary>
        int m_NumberOfKeys;
        int m_KeyWidth;
        int m_KeyHeight;
        int m_TopMargin;
        int m_BottomMargin;
        int m_LeftMargin;
        int m_RightMargin;
        int m_KeySeparation;

        /// <summary>
        /// Unscaled originals, so every Scale call multiplies from the constructor's values rather
        /// than from earlier scaled results.
        /// </summary>
        int m_KeyWidth_Default;
        int m_KeyHeight_Default;
        int m_TopMargin_Default;
        int m_BottomMargin_Default;
        int m_LeftMargin_Default;
        int m_RightMargin_Default;
        int m_KeySeparation_Default;

        VectorOrientation m_Orientation;
        List<KeyPadButton> m_KeyList;

        //--------------------------------------------------------

        public KeyPadButtonVector(KeyTransmitter keyTransmitter, IKeyLabelTable table,
            int left, int top,
            VectorOrientation orientation,
            int numberOfKeys,
            int keyWidth, int keyHeight, int keySeparation,
            int leftMargin, int topMargin, int rightMargin, int bottomMargin) :
            base(keyTransmitter, table, new Point(0,0), new Size(0, 0))
        {
            m_NumberOfKeys = numberOfKeys;
            m_KeyWidth = keyWidth;
            m_KeyHeight = keyHeight;
            m_KeySeparation = keySeparation;
            m_TopMargin = topMargin;
            m_BottomMargin = bottomMargin;
            m_LeftMargin = leftMargin;
            m_RightMargin = rightMargin;
            m_Orientation = orientation;

            m_KeyWidth_Default = m_KeyWidth;
            m_KeyHeight_Default = m_KeyHeight;
            m_TopMargin_Default = m_TopMargin;
            m_BottomMargin_Default = m_BottomMargin;
            m_LeftMargin_Default = m_LeftMargin;
            m_RightMargin_Default = m_RightMargin;
            m_KeySeparation_Default = m_KeySeparation;

            m_KeyList = new List<KeyPadButton>();

            Location = new Point(left, top);

            // AddKeys is a virtual call made from this base constructor, so it runs before any
            // subclass constructor body. The flag opens AddKey for just this call.
            m_IsInitializing = true;
            AddKeys();
            LayoutAllKeys();
            UpdateSize();
            // Captured after UpdateSize, so the initial size matches the panel fitted around the
            // laid-out keys.
            InitialSize = Size;
            InitialLocation = Location;
            m_IsInitializing = false;
        }

        //--------------------------------------------------------

        abstract protected void AddKeys();

        //--------------------------------------------------------

        public int KeyWidth
        {
            get { return m_KeyWidth; }
            set { m_KeyWidth = value; }
        }

        public int KeyHeight
        {
            get { return m_KeyHeight; }
            set { m_KeyHeight = value; }
        }

        public int KeySeparation
        {
            get { return m_KeySeparation; }
            set { m_KeySeparation = value; }
        }

        public int TopMargin
        {
            get { return m_TopMargin; }
            set { m_TopMargin = value; }
        }

        public int BottomMargin
        {
            get { return m_BottomMargin; }
            set { m_BottomMargin = value; }
        }

        public int LeftMargin
        {
            get { return m_LeftMargin; }
            set { m_LeftMargin = value; }
        }

        public int RightMargin
        {
            get { return m_RightMargin; }
            set { m_RightMargin = value; }
        }

        public VectorOrientation Orientation
        {
            get { return m_Orientation; }
            set { m_Orientation = value; }
        }

        //--------------------------------------------------------

        public override void Scale(double xScaling, double yScaling)
        {
            ScaleLocation(xScaling, yScaling);
            ScaleSize(xScaling, yScaling);

            // Each value is scaled from its default and truncated toward zero. For example, a
            // width of 75 gives 112 at xScaling 1.5 and 67 at 0.9.
            KeyWidth = (int)(m_KeyWidth_Default * xScaling);
            KeyHeight = (int)(m_KeyHeight_Default * yScaling);

            // The gap lies along the stacking axis, so a row uses the horizontal factor and a
            // column uses the vertical one.
            KeySeparation = (int) (m_KeySeparation_Default * (m_Orientation == VectorOrientation.Horizontal?xScaling:yScaling));
            TopMargin = (int)(m_TopMargin_Default * yScaling);
            BottomMargin = (int)(m_BottomMargin_Default * yScaling);
            LeftMargin = (int)(m_LeftMargin_Default * xScaling);
            RightMargin = (int)(m_RightMargin_Default * xScaling);

            // Only the keys are repositioned here. UpdateSize is not called again, so the panel's
            // own size is left to ScaleSize.
            LayoutAllKeys();
        }

        //--------------------------------------------------------

        override public KeyPadButton AddKey(KeyInfo keyInfo)
        {
            if (!m_IsInitializing)
            {
                throw new RuntimeError("Can only add keys from within AddKeys method");
            }
            // The base creates the button. Keeping it here in add order decides its slot, since
            // LayoutKey places key i at the i-th position.
            KeyPadButton key = base.AddKey(keyInfo);
            m_KeyList.Add(key);
            return key;
        }

        //--------------------------------------------------------

        private void UpdateSize()
        {
            Size size = new Size();
            // For a row, the width is the margins plus n keys and n-1 gaps. For example, 3 keys 75
            // wide with a gap of 2 and margins of 4+5 give 9 + 2*2 + 225 = 238. The height is the
            // margins plus one key height. With zero keys, only the margins remain.
            if (m_Orientation == VectorOrientation.Horizontal)
            {
                size.Width = m_LeftMargin + m_RightMargin;
                if (m_NumberOfKeys > 0)
                {
                    size.Width += (m_NumberOfKeys - 1) * m_KeySeparation + m_NumberOfKeys * m_KeyWidth;
                }
                size.Height = m_TopMargin + m_BottomMargin + m_KeyHeight;
            }
            else
            {
                // A column mirrors the row case: the height is the margins plus n key heights and
                // n-1 gaps, and the width is the margins plus one key width.
                size.Height = m_TopMargin + m_BottomMargin;
                if (m_NumberOfKeys > 0)
                {
                    size.Height += (m_NumberOfKeys - 1) * m_KeySeparation + m_NumberOfKeys * m_KeyHeight;
                }
                size.Width = m_LeftMargin + m_RightMargin + m_KeyWidth;
            }
            Size = size;
        }

        // ---

        private void LayoutAllKeys()
        {
            for (int keyIdx = 0; keyIdx < m_NumberOfKeys; keyIdx++)
            {
                LayoutKey(keyIdx);
            }
        }

        // ---

        private void LayoutKey(int keyIdx)
        {
            // Key i sits at margin + i*(size + gap) along the stacking axis. For example, in a
            // column with a top margin of 0, a height of 34 and no gap, key 2 is at y = 68.
            KeyPadButton key = m_KeyList[keyIdx];
            // All keys get the same size, which is the current (possibly scaled) key width and
            // height.
            key.Size = new Size(m_KeyWidth, m_KeyHeight);

            if (m_Orientation == VectorOrientation.Horizontal)
            {
                key.Location = new Point(
                    m_LeftMargin + keyIdx * (m_KeyWidth + m_KeySeparation),
                    m_TopMargin);
            }
            else
            {
                key.Location = new Point(
                    m_LeftMargin,
                    m_TopMargin + keyIdx * (m_KeyHeight + m_KeySeparation));
            }
        }

    }
}
