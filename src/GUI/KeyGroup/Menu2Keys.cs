/*
 * Builds a vertical column of three keys. The base constructor calls AddKeys, which registers each
 * key with a label name, a key id and shared colours, and then lays the keys out.
 */
using System.Drawing;
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    /// <summary>
    /// Menu/2Keys
    /// </summary>
    class Menu2Keys : KeyPadButtonVector
    {


        /// <summary>
        /// The arguments set 3 keys of 75x34 with no gap and margins of left 4, top 0, right 5 and
        /// bottom 0, so the panel is 4+75+5 = 84 wide and 3*34 = 102 high.
        /// </summary>
        public Menu2Keys(KeyTransmitter keyTransmitter,
                            IKeyLabelTable table,
                            int left, int top)
            : base(keyTransmitter, table, left, top, VectorOrientation.Vertical, 3, 75, 34, 0, 4, 0, 5, 0)
        { }


        protected override void AddKeys()
        {
            Color fontColor = Color.FromArgb(0, 0, 0);
            Color backgroundColor = Color.FromArgb(228, 228, 228);

            // Index 0 is the top key. The vertical layout puts index n at y = n*34.
            AddKey(new KeyInfo(0, ButtonType.MultiText, "key_misc_save_recall", KeyId.VK_MENU_5, fontColor, backgroundColor));
            AddKey(new KeyInfo(1, ButtonType.MultiText, "key_misc_setup",       KeyId.VK_MENU_6, fontColor, backgroundColor));
            AddKey(new KeyInfo(2, ButtonType.Bitmap,    "key_misc_screenshot",  KeyId.VK_MENU_7, fontColor, backgroundColor, "KEYPAD_CAPTURE.bmp"));
        }
    }
}
