/*
 * Defines a one-key vertical group holding the preset key, drawn black on dark green.
 */
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using System.Windows.Forms;
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    class PresetKeyGroup : KeyPadButtonVector
    {
        public PresetKeyGroup(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top)
            : base(keyTransmitter, table, left, top, 
                VectorOrientation.Vertical, 1, 75, 24, 0, 4, 0, 5, 0 )
        {
        }

        protected override void AddKeys()
        {
            Color textColor = Color.FromArgb(0, 0, 0);
            Color containerGreen = Color.DarkGreen;

            // The single slot 0 sends VK_MENU_8 while showing the "key_misc_preset" label.
            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "key_misc_preset", KeyId.VK_MENU_8, textColor, containerGreen));
        }
    }
}
