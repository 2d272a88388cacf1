/*
 * Fills the last numeric keypad row with minus, zero and decimal-point keys and one unit key,
 * taking its geometry from the NumericKeysRow base, which is given only the transmitter, table and
 * position.
 */
using System.Windows.Forms;
using System.Drawing;

using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    public class NumericKeysRow3 : NumericKeysRow
    {
        public NumericKeysRow3(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top)
            : base(keyTransmitter, table, left, top)
        {
        }

        protected override void AddKeys()
        {
            Color btnTextColor = Color.FromArgb(0, 0, 0);
            // Digit-style keys use the light container color; the unit key below uses the same
            // grey as the control and direct keys.
            Color btnContainerColor = Color.FromArgb(228, 228, 228);
            
            Color unitTextColor = Color.FromArgb(0, 0, 0);
            Color unitContainerColor = Color.FromArgb(159, 166, 165);

            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "num_key_-", KeyId.VK_SUBSTRACT, btnTextColor, btnContainerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(1, ButtonType.MultiText, "num_key_0", KeyId.VK_0, btnTextColor, btnContainerColor));
            AddKey(new KeyPadButtonGroup.KeyInfo(2, ButtonType.MultiText, "num_key_.", KeyId.VK_DECIMAL, btnTextColor, btnContainerColor));
            // Slot 3 is the unit key, labeled through "unit_key_hz" and sending VK_UNIT_4.
            AddKey(new KeyPadButtonGroup.KeyInfo(3, ButtonType.MultiText, "unit_key_hz", KeyId.VK_UNIT_4, unitTextColor, unitContainerColor));
        }
    }
}
