/*
 * Defines a horizontal strip of six soft-key buttons, each 100 by 24 with a 7 by 4 gap, placed at
 * the given left and top. AddKeys fills the strip with MultiText buttons bound to VK_SOFT1 through
 * VK_SOFT6, so their captions come from the label table rather than fixed text.
 */
using System.Drawing; // For Color

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    class SoftKeys : KeyPadButtonVector
    {
        public SoftKeys(KeyTransmitter keyTransmitter, KeyLabelTable.IKeyLabelTable table, int left, int top)
            : base(keyTransmitter, table, left, top, VectorOrientation.Horizontal, 6,
                  100, 24, // width, height
                  7, 4, // padding (gap between buttons)
                  1, 1, // Margins
                  0)
        {
        }

        protected override void AddKeys ()
        {
            Color textColor = Color.FromArgb(255, 255, 255);
            Color backColor = Color.FromArgb(93, 93, 93);
            // Positions 0 to 5 follow the VK_SOFT1 to VK_SOFT6 order, and all six share white text
            // on grey.
            AddKey  (new KeyInfo (0, ButtonType.MultiText, "key_F1", KeyId.VK_SOFT1, textColor, backColor));
            AddKey  (new KeyInfo (1, ButtonType.MultiText, "key_F2", KeyId.VK_SOFT2, textColor, backColor));
            AddKey  (new KeyInfo (2, ButtonType.MultiText, "key_F3", KeyId.VK_SOFT3, textColor, backColor));
            AddKey  (new KeyInfo (3, ButtonType.MultiText, "key_F4", KeyId.VK_SOFT4, textColor, backColor));
            AddKey  (new KeyInfo (4, ButtonType.MultiText, "key_F5", KeyId.VK_SOFT5, textColor, backColor));
            AddKey  (new KeyInfo (5, ButtonType.MultiText, "key_F6", KeyId.VK_SOFT6, textColor, backColor));
        }
    }


}
