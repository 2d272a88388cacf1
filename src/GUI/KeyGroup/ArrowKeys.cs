/*
 * Builds a cross of four bitmap arrow buttons inside the group's area. Up and down are stacked in
 * the middle column, and left and right fill the outer columns, centred vertically between them.
 * The constructor passes transmitter, label table, location and size to the base group and then
 * places the keys.
 */
using System.Drawing;

namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    class ArrowKeys : KeyPadButtonGroup
    {
        public ArrowKeys(KeyTransmitter keyTransmitter, 
            KeyLabelTable.IKeyLabelTable table, 
            System.Drawing.Point location, 
            System.Drawing.Size size)
            : base(keyTransmitter, table, location, size)
        {
            // Runs only after base(...) has completed, so the Width and Height read while placing
            // keys are whatever the base construction left.
            AddKeys();
        }

        private void AddKeys()
        {
            System.Drawing.Color normColor = Color.FromArgb(0, 0, 0);//Black
            System.Drawing.Color specialColor = Color.FromArgb(228, 228, 228);//Light grey

            // The area is split into two rows and three columns. For a 150 by 100 group each cell
            // is 50 by 50, giving left at (0,25), down at (50,50), right at (100,25) and up at
            // (50,0).
            double height = this.Height / 2.0;
            double width = this.Width / 3.0;

            AddKey(new KeyInfo(0, (int)(height / 2.0), (int)width, (int)height, //Left button is located on half the height
                 0, ButtonType.Bitmap, 
                "key_arrow_left", KeyId.VK_CUR_LEFT, normColor, specialColor, "KEYPAD_ARROW_LEFT.bmp"));
            AddKey(new KeyInfo((int)width, (int)height, (int)width, (int)height, //Down button
                 1, ButtonType.Bitmap, 
                "key_arrow_down", KeyId.VK_CUR_DOWN, normColor, specialColor, "KEYPAD_ARROW_DOWN.bmp"));
            AddKey(new KeyInfo((int)(width * 2.0), (int)(height / 2.0), (int)width, (int)height, //Right button is located on half the height
                 2, ButtonType.Bitmap, 
                "key_arrow_right", KeyId.VK_CUR_RIGHT, normColor, specialColor, "KEYPAD_ARROW_RIGHT.bmp"));
            AddKey(new KeyInfo((int)width, 0, (int)width, (int)height, //Up button
                 3, ButtonType.Bitmap, 
                "key_arrow_up", KeyId.VK_CUR_UP, normColor, specialColor, "KEYPAD_ARROW_UP.bmp"));
        }
    }
}
