/*
 * Defines a horizontal row of eight direct-access keys with one shared black-on-grey color pair,
 * numbered 1 to 8 in both label key and KeyId.
 */
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    class DirectKeys : KeyPadButtonVector
    {
        public DirectKeys(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top)
             : base(keyTransmitter, table, left, top, 
                VectorOrientation.Horizontal, 8, 75, 24, 5, 4, 1, 1, 1 )
        {
        }

        protected override void AddKeys()
        {
            Color textColor = Color.FromArgb(0, 0, 0);
            Color containerColor = Color.FromArgb(159, 166, 165);

            // Slot index n holds key_direct_(n+1) and VK_DIRECT_(n+1), so slot 0 is direct key 1
            // and slot 7 is direct key 8. Adding or reordering keys means keeping index, label
            // entry and KeyId in step on each line.
            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "key_direct_1", KeyId.VK_DIRECT_1, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(1, ButtonType.MultiText, "key_direct_2", KeyId.VK_DIRECT_2, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(2, ButtonType.MultiText, "key_direct_3", KeyId.VK_DIRECT_3, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(3, ButtonType.MultiText, "key_direct_4", KeyId.VK_DIRECT_4, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(4, ButtonType.MultiText, "key_direct_5", KeyId.VK_DIRECT_5, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(5, ButtonType.MultiText, "key_direct_6", KeyId.VK_DIRECT_6, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(6, ButtonType.MultiText, "key_direct_7", KeyId.VK_DIRECT_7, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(7, ButtonType.MultiText, "key_direct_8", KeyId.VK_DIRECT_8, textColor, containerColor));
        }
    }
}
