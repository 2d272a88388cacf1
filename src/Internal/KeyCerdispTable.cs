/*
 * Maps each KeyId to a Key carrying a numeric code and a readable name, through a static array
 * indexed by the id's numeric value. Codes run from 0 to 49 and equal each row's own position. The
 * names spell keys out in full, for example ROTARY LEFT (FAST). It offers the same IKeyTable
 * lookup as KeyOTIScancodeTable, but with different codes and names.
 */
namespace MeltaRel.RemoteDisplay.Internal
{
    public class KeyCerdispTable : IKeyTable
    {
        /// <summary>
        /// Row type. m_key is what KeyIdToKey returns, while m_id only records which id the row
        /// belongs to and is not consulted during lookup.
        /// </summary>
        private struct KeyInfo
        {
            public KeyId m_id;
            public Key m_key;

            public KeyInfo(KeyId id, Key key)
            {
                m_id = id;
                m_key = key;
            }
        }

        /// <summary>
        /// Rows must follow KeyId order because lookup is positional. VK_CONF_ENTER sits at
        /// position 40, and its Key has code 40 and name ENTER. Adding or moving a row shifts later
        /// ids onto their neighbours' entries and breaks the match between position and code unless
        /// later codes are renumbered as well.
        /// </summary>
        private static readonly KeyInfo[] s_keyTable = 
        {
            new KeyInfo(KeyId.VK_SOFT1,           new Key(  0, "F1"                 )),
            new KeyInfo(KeyId.VK_SOFT2,           new Key(  1, "F2"                 )),
            new KeyInfo(KeyId.VK_SOFT3,           new Key(  2, "F3"                 )),
            new KeyInfo(KeyId.VK_SOFT4,           new Key(  3, "F4"                 )),
            new KeyInfo(KeyId.VK_SOFT5,           new Key(  4, "F5"                 )),
            new KeyInfo(KeyId.VK_SOFT6,           new Key(  5, "F6"                 )),
            new KeyInfo(KeyId.VK_DIRECT_1,        new Key(  6, "BW"                 )),
            new KeyInfo(KeyId.VK_DIRECT_2,        new Key(  7, "SWEEP"              )),
            new KeyInfo(KeyId.VK_DIRECT_3,        new Key(  8, "TRACE"              )),
            new KeyInfo(KeyId.VK_DIRECT_4,        new Key(  9, "LINES"              )),
            new KeyInfo(KeyId.VK_DIRECT_5,        new Key( 10, "MODE"               )),
            new KeyInfo(KeyId.VK_DIRECT_6,        new Key( 11, "MEAS"               )),
            new KeyInfo(KeyId.VK_DIRECT_7,        new Key( 12, "MARKER"             )),
            new KeyInfo(KeyId.VK_DIRECT_8,        new Key( 13, "MKR->"              )),
            new KeyInfo(KeyId.VK_MEMU_1,          new Key( 14, "FREQ"               )),
            new KeyInfo(KeyId.VK_MENU_2,          new Key( 15, "SPAN"               )),
            new KeyInfo(KeyId.VK_MENU_3,          new Key( 16, "AMPT"               )),
            new KeyInfo(KeyId.VK_MENU_4,          new Key( 17, "USER"               )),
            new KeyInfo(KeyId.VK_MENU_5,          new Key( 18, "SAVE/RECALL"        )),
            new KeyInfo(KeyId.VK_MENU_6,          new Key( 19, "SETUP"              )),
            new KeyInfo(KeyId.VK_MENU_7,          new Key( 20, "SCREENSHOT"         )),
            new KeyInfo(KeyId.VK_MENU_8,          new Key( 21, "PRESET"             )),
            new KeyInfo(KeyId.VK_1,               new Key( 22, "1"                  )),
            new KeyInfo(KeyId.VK_2,               new Key( 23, "2"                  )),
            new KeyInfo(KeyId.VK_3,               new Key( 24, "3"                  )),
            new KeyInfo(KeyId.VK_4,               new Key( 25, "4"                  )),
            new KeyInfo(KeyId.VK_5,               new Key( 26, "5"                  )),
            new KeyInfo(KeyId.VK_6,               new Key( 27, "6"                  )),
            new KeyInfo(KeyId.VK_7,               new Key( 28, "7"                  )),
            new KeyInfo(KeyId.VK_8,               new Key( 29, "8"                  )),
            new KeyInfo(KeyId.VK_9,               new Key( 30, "9"                  )),
            new KeyInfo(KeyId.VK_0,               new Key( 31, "0"                  )),
            new KeyInfo(KeyId.VK_SUBSTRACT,       new Key( 32, "-"                  )),
            new KeyInfo(KeyId.VK_DECIMAL,         new Key( 33, "."                  )),
            new KeyInfo(KeyId.VK_UNIT_1,          new Key( 34, "GHz"                )),
            new KeyInfo(KeyId.VK_UNIT_2,          new Key( 35, "MHz"                )),
            new KeyInfo(KeyId.VK_UNIT_3,          new Key( 36, "kHz"                )),
            new KeyInfo(KeyId.VK_UNIT_4,          new Key( 37, "Hz"                 )),
            new KeyInfo(KeyId.VK_CONF_BACK,       new Key( 38, "BACK"               )),
            new KeyInfo(KeyId.VK_CONF_CANCEL,     new Key( 39, "CANCEL"             )),
            new KeyInfo(KeyId.VK_CONF_ENTER,      new Key( 40, "ENTER"              )),
            new KeyInfo(KeyId.VK_CONF_ROT_ENTER,  new Key( 41, "ROTARY ENTER"    )),
            new KeyInfo(KeyId.VK_CUR_LEFT,        new Key( 42, "LEFT"               )),
            new KeyInfo(KeyId.VK_CUR_UP,          new Key( 43, "UP"                 )),
            new KeyInfo(KeyId.VK_CUR_DOWN,        new Key( 44, "DOWN"               )),
            new KeyInfo(KeyId.VK_CUR_RIGHT,       new Key( 45, "RIGHT"              )),
            new KeyInfo(KeyId.VK_ROT_LEFT_FAST,   new Key( 46, "ROTARY LEFT (FAST)" )),
            new KeyInfo(KeyId.VK_ROT_LEFT_SLOW,   new Key( 47, "ROTARY LEFT (SLOW)" )),
            new KeyInfo(KeyId.VK_ROT_RIGHT_SLOW,  new Key( 48, "ROTARY RIGHT (SLOW)")),
            new KeyInfo(KeyId.VK_ROT_RIGHT_FAST,  new Key( 49, "ROTARY RIGHT (FAST)"))
        };


        /// <summary>
        /// Returns the Key of row (int)keyId, with no search and no check of m_id. Ids outside 0 to
        /// 49 throw IndexOutOfRangeException.
        /// </summary>
        public Key KeyIdToKey(KeyId keyId)
        {
            return KeyCerdispTable.s_keyTable[(int)keyId].m_key;
        }
    }
}
