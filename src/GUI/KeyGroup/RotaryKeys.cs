/*
 * Lays out a single row of rotary-control keys inside a keypad panel. The row has five equal
 * columns when the fast keys are shown and three otherwise. The base constructor sets the panel's
 * size before AddKeys runs, so the column width comes from that size. Each key's tab index becomes
 * its dictionary key in the base class, so indices within one group must stay unique.
 */
using System.Drawing;

using MeltaRel.RemoteDisplay.GUI.KeyLabelTable;


namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
	internal class RotaryKeys : KeyPadButtonGroup
	{
		public RotaryKeys(KeyTransmitter keyTransmitter, IKeyLabelTable table, Point location, Size size, bool showFastRotary)
            : base(keyTransmitter, table, location, size)
        {
			// Runs after the base constructor has assigned Size, so Width and Height here already
			// equal the size that was passed in.
			AddKeys(showFastRotary);
		}

		private void AddKeys(bool showFastRotary)
		{
			if (showFastRotary)
			{
				Color blackColor = Color.FromArgb(0,0,0);
				Color bgColor = Color.FromArgb(228,228,228);
				Color whiteColor = Color.FromArgb(255,255,255);
				Color greyColor = Color.FromArgb(93,93,93);
				double height = Height;
				// Width 250 gives columns of 50 at x 0, 50, 100, 150, 200. With Width 253 each
				// column is 50.6, and the truncated positions become 0, 50, 101, 151, 202, each 50
				// wide, so one-pixel gaps can appear.
				double width = Width/5d;
				AddKey(new KeyInfo(0, 0, (int) width, (int) height, 0, ButtonType.Bitmap, "rotary_left_fast", KeyId.VK_ROT_LEFT_FAST, blackColor, bgColor, "KEYPAD_ROTARY_LEFT_FAST.bmp"));	
				AddKey(new KeyInfo((int) width, 0, (int) width, (int) height, 1, ButtonType.Bitmap, "rotary_left_slow", KeyId.VK_ROT_LEFT_SLOW, blackColor, bgColor, "KEYPAD_ROTARY_LEFT.bmp"));			
				AddKey(new KeyInfo((int) (2*width), 0, (int) width, (int) height, 2, ButtonType.MultiText, "rotary_enter", KeyId.VK_CONF_ROT_ENTER, whiteColor, greyColor));
				AddKey(new KeyInfo((int) (3*width), 0, (int) width, (int) height, 3, ButtonType.Bitmap, "rotary_right_slow", KeyId.VK_ROT_RIGHT_SLOW, blackColor, bgColor, "KEYPAD_ROTARY_RIGHT.bmp"));	
				AddKey(new KeyInfo((int) (4*width), 0, (int) width, (int) height, 4, ButtonType.Bitmap, "rotary_right_fast", KeyId.VK_ROT_RIGHT_FAST, blackColor, bgColor, "KEYPAD_ROTARY_RIGHT_FAST.bmp"));			
			}
			else
			{
				Color blackColor = Color.FromArgb(0,0,0);
				Color bgColor = Color.FromArgb(228,228,228);
				Color whiteColor = Color.FromArgb(255,255,255);
				Color greyColor = Color.FromArgb(93,93,93);
				double height = Height;
				double width = Width/3d;
				// The three-key row reuses tab indices 1 to 3, so the slow and enter keys keep the
				// same indices they have in the five-key row.
				AddKey(new KeyInfo(0, 0, (int) width, (int) height, 1, ButtonType.Bitmap, "rotary_left_slow", KeyId.VK_ROT_LEFT_SLOW, blackColor, bgColor, "KEYPAD_ROTARY_LEFT.bmp"));			
				// The enter key is a MultiText button with no bitmap resource, so its appearance
				// comes from the labels AddKey looks up for its key id.
				AddKey(new KeyInfo((int) (1*width), 0, (int) width, (int) height, 2, ButtonType.MultiText, "rotary_enter", KeyId.VK_CONF_ROT_ENTER, whiteColor, greyColor));
				AddKey(new KeyInfo((int) (2*width), 0, (int) width, (int) height, 3, ButtonType.Bitmap, "rotary_right_slow", KeyId.VK_ROT_RIGHT_SLOW, blackColor, bgColor, "KEYPAD_ROTARY_RIGHT.bmp"));	
			}
		}
	}

}
