/*
 * Defines a horizontal row of three control keys, back, cancel and enter, each tied to its own
 * KeyId and label entry.
 */
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using System.Windows.Forms;
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    class ControlKeys : KeyPadButtonVector
    {
        public ControlKeys(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top)
            : base(keyTransmitter, table, left, top,
                VectorOrientation.Horizontal, 3, 75, 24, 5, 4, 1, 0, 0 )
        {
        }

        protected override void AddKeys()
        {
            Color textColor = Color.FromArgb(0, 0, 0);
            Color containerColor = Color.FromArgb(159, 166, 165);
            // Enter gets white text on dark grey, while back and cancel share the black-on-grey
            // pair.
            Color textColorEnter = Color.FromArgb(255, 255, 255);
            Color containerColorEnter = Color.FromArgb(93, 93, 93);

            // The first KeyInfo argument is the slot index, so back, cancel and enter fill slots
            // 0, 1 and 2 from left to right.
            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "key_ctrl_back", KeyId.VK_CONF_BACK, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(1, ButtonType.MultiText, "key_ctrl_cancel", KeyId.VK_CONF_CANCEL, textColor, containerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(2, ButtonType.MultiText, "key_ctrl_enter", KeyId.VK_CONF_ENTER, textColorEnter, containerColorEnter));
            
        }
    }
}
