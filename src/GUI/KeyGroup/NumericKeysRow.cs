/*
 * Builds three horizontal keypad rows on top of KeyPadButtonVector, each holding three digit keys
 * followed by one frequency unit key. The abstract NumericKeysRow fixes every layout argument of
 * the base constructor, so the concrete rows differ only in the keys their AddKeys override
 * registers. Row 0 holds 1, 2, 3 and the GHz key, row 1 holds 4, 5, 6 and MHz, and row 2 holds 7,
 * 8, 9 and kHz. Each key is described by a slot index, a button type, a name string, a KeyId, a
 * text colour and a fill colour.
 */
using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;
using System.Windows.Forms;
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    public abstract class NumericKeysRow : KeyPadButtonVector
    {
        /// <summary>
        /// Only the transmitter, the label table and the top-left position come from the caller.
        /// The orientation is horizontal, and the count of 4 matches the slots 0 to 3 that every
        /// subclass passes to AddKey.
        /// </summary>
        public NumericKeysRow(KeyTransmitter keyTransmitter, IKeyLabelTable table,
                              int left, int top) :
            base(keyTransmitter, table, left, top, 
                 KeyPadButtonVector.VectorOrientation.Horizontal, 4,
                 55, 34,
                 5, 5, //Horizontal,Vertical Space
                 0, 0, 0)
        {
        }

    }

    public class NumericKeysRow0 : NumericKeysRow
    {
        public NumericKeysRow0(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top) :
            base(keyTransmitter, table, left, top)
        {
        }

        protected override void AddKeys()
        {
            // Digit keys get black text on a light grey fill of 228, 228, 228. The unit key gets
            // black text on a darker 159, 166, 165 fill, which sets the unit column apart from the
            // digits.
            System.Drawing.Color textColor = Color.FromArgb(0, 0, 0);
            System.Drawing.Color color = Color.FromArgb(228, 228, 228);

            System.Drawing.Color unitTextColor = Color.FromArgb(0, 0, 0);
            System.Drawing.Color unitContainerColor = Color.FromArgb(159, 166, 165);

            // The first argument is the slot along the row. Slots 0 to 2 take the digits and slot
            // 3 takes the unit key.
            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "num_key_1", KeyId.VK_1, textColor, color));
            AddKey(new KeyPadButtonGroup.KeyInfo(1, ButtonType.MultiText, "num_key_2", KeyId.VK_2, textColor, color));
            AddKey(new KeyPadButtonGroup.KeyInfo(2, ButtonType.MultiText, "num_key_3", KeyId.VK_3, textColor, color));
            // VK_UNIT_1 is the key that the label tables give GHz, -dBm and ( ) to.
            AddKey(new KeyPadButtonGroup.KeyInfo(3, ButtonType.MultiText, "unit_key_ghz", KeyId.VK_UNIT_1, unitTextColor, unitContainerColor));
        }
    }

    public class NumericKeysRow1 : NumericKeysRow
    {
        public NumericKeysRow1(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top) :
            base(keyTransmitter, table, left, top)
        {
        }
        protected override void AddKeys()
        {
            System.Drawing.Color textColor = Color.FromArgb(0, 0, 0);
            System.Drawing.Color color = Color.FromArgb(228, 228, 228);

            System.Drawing.Color unitTextColor = Color.FromArgb(0, 0, 0);
            System.Drawing.Color unitContainerColor = Color.FromArgb(159, 166, 165);

            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "num_key_4", KeyId.VK_4, textColor, color));
            AddKey(new KeyPadButtonGroup.KeyInfo(1, ButtonType.MultiText, "num_key_5", KeyId.VK_5, textColor, color));
            AddKey(new KeyPadButtonGroup.KeyInfo(2, ButtonType.MultiText, "num_key_6", KeyId.VK_6, textColor, color));
            // VK_UNIT_2 carries MHz, dBm and (m) in the label tables.
            AddKey(new KeyPadButtonGroup.KeyInfo(3, ButtonType.MultiText, "unit_key_mhz", KeyId.VK_UNIT_2, unitTextColor, unitContainerColor));
        }
    }

    public class NumericKeysRow2 : NumericKeysRow
    {
        public NumericKeysRow2(KeyTransmitter keyTransmitter, IKeyLabelTable table, int left, int top) :
            base(keyTransmitter, table, left, top)
        {
        }
        protected override void AddKeys()
        {
            System.Drawing.Color textColor = Color.FromArgb(0, 0, 0);
            System.Drawing.Color color = Color.FromArgb(228, 228, 228);

            System.Drawing.Color unitTextColor = Color.FromArgb(0, 0, 0);
            System.Drawing.Color unitContainerColor = Color.FromArgb(159, 166, 165);

            AddKey(new KeyPadButtonGroup.KeyInfo(0, ButtonType.MultiText, "num_key_7", KeyId.VK_7, textColor, color));
            AddKey(new KeyPadButtonGroup.KeyInfo(1, ButtonType.MultiText, "num_key_8", KeyId.VK_8, textColor, color));
            AddKey(new KeyPadButtonGroup.KeyInfo(2, ButtonType.MultiText, "num_key_9", KeyId.VK_9, textColor, color));
            // VK_UNIT_3 carries kHz, an empty second label and (u). VK_UNIT_4, the Hz key, is not
            // placed in any of these three rows.
            AddKey(new KeyPadButtonGroup.KeyInfo(3, ButtonType.MultiText, "unit_key_khz", KeyId.VK_UNIT_3, unitTextColor, unitContainerColor));
        }
    }
}
