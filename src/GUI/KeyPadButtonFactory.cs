/*
 * Maps a KeyInfo's ButtonType to a concrete button: a plain KeyPadButton, a bitmap button, or a
 * multi-text button, each built from the KeyId.
 */
using MeltaRel.Common.Exceptions;

namespace MeltaRel.RemoteDisplay.GUI
{
    public class KeyPadButtonFactory
    {
        public KeyPadButton CreateButton(KeyPadButtonGroup.KeyInfo keyInfo)
        {
            KeyPadButton     button = null;

            switch( keyInfo.ButtonType )
            {
                case ButtonType.Simple:
                {
                    button = new KeyPadButton(keyInfo.KeyId);
                }
                break;

                case ButtonType.Bitmap:
                {
                    // Only the bitmap case reads ResourceName; the other types ignore it.
                    button = new KeyPadBitmapButton(keyInfo.KeyId, keyInfo.ResourceName);
                }
                break;

                case ButtonType.MultiText:
                {
                    button = new KeyPadMutliTextButton(keyInfo.KeyId);
                }
                break;

                default:
                    // Any ButtonType value other than these three throws instead of returning
                    // null.
                    throw new RuntimeError("Incorrect ButtonType");
            }
            
            return button;
        }
    }

}
