/*
 * Defines a vertical column of four text menu buttons bound to the four menu key ids. The layout
 * numbers go to the vector base, and the keys are supplied through the AddKeys override.
 */
using System.Drawing;
namespace MeltaRel.RemoteDisplay.GUI.KeyGroup
{
    class MenuKeys : KeyPadButtonVector
    {
        public MenuKeys(KeyTransmitter keyTransmitter, 
            KeyLabelTable.IKeyLabelTable table, 
            int left, 
            int top)
            : base(keyTransmitter, 
                   table, 
                   left, 
                   top, 
                   VectorOrientation.Vertical,
                   4, //Number Of Buttons
                   75, 
                   34, 
                   0,
                   4,
                   0,
                   0, 
                   0)
        {

        }

        /// <summary>
        /// Adds keys with indices 0 to 3, one for each of the four buttons counted in the base
        /// constructor call. Each is MultiText, and in FshKeyLabelTable the matching ids carry
        /// FREQ, SPAN, AMPT and USER.
        /// </summary>
        protected override void AddKeys()
        {
            System.Drawing.Color normColor = Color.FromArgb( 0,0,0);
            System.Drawing.Color specialColor = Color.FromArgb(228, 228, 228);

            AddKey(new KeyInfo(0, ButtonType.MultiText, 
                "key_menu_1", KeyId.VK_MEMU_1, 
                normColor, specialColor));
            AddKey(new KeyInfo(1, ButtonType.MultiText, 
                "key_menu_2", KeyId.VK_MENU_2, 
                normColor, specialColor));
            AddKey(new KeyInfo(2, ButtonType.MultiText, 
                "key_menu_3", KeyId.VK_MENU_3, 
                normColor, specialColor));
            AddKey(new KeyInfo(3, ButtonType.MultiText, 
                "key_menu_4", KeyId.VK_MENU_4, 
                normColor, specialColor));
        }
    }
}
