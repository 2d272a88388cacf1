/*
 * Maps each KeyId to the scancode and key name used in OTI commands. OTIScancodeSend takes the
 * code and sends "scancode" followed by it, while OTIKeySend takes the name and sends "key"
 * followed by it, so VK_5 goes out either as scancode 35 or as key 5. Lookup is by row position,
 * as in KeyCerdispTable, but here the codes do not follow the row order.
 */
namespace MeltaRel.RemoteDisplay.Internal
{
    public class KeyOTIScancodeTable : IKeyTable
    {
        /// <summary>
        /// Row type. m_key holds the code and name returned to the senders, while m_id only labels
        /// the row; lookup uses the position alone.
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
        /// Row order must match KeyId order even though the codes are scattered; VK_SOFT1 to
        /// VK_SOFT6, for instance, have 0, 16, 32, 80, 96 and 112. Names also differ from the other
        /// tables: VK_SUBSTRACT is MINUS and VK_DECIMAL is PERIOD, and these strings are what
        /// OTIKeySend places after "key".
        /// </summary>
        private static readonly KeyInfo[] s_keyTable =
        {
            new KeyInfo(KeyId.VK_SOFT1,            new Key( 0, "F1"           )),
            new KeyInfo(KeyId.VK_SOFT2,            new Key( 16, "F2"           )),
            new KeyInfo(KeyId.VK_SOFT3,            new Key( 32, "F3"           )),
            new KeyInfo(KeyId.VK_SOFT4,            new Key( 80, "F4"           )),
            new KeyInfo(KeyId.VK_SOFT5,            new Key( 96, "F5"           )),
            new KeyInfo(KeyId.VK_SOFT6,            new Key( 112, "F6"           )),
            new KeyInfo(KeyId.VK_DIRECT_1,         new Key( 1, "BW_MIN"        )),
            new KeyInfo(KeyId.VK_DIRECT_2,         new Key( 17, "BW_PLUS"       )),
            new KeyInfo(KeyId.VK_DIRECT_3,         new Key( 33, "MOD_MIN"       )),
            new KeyInfo(KeyId.VK_DIRECT_4,         new Key( 81, "MOD_PLUS"      )),
            new KeyInfo(KeyId.VK_DIRECT_5,         new Key( 97, "LEVEL"         )),
            new KeyInfo(KeyId.VK_DIRECT_6,         new Key( 113, "AFC"           )),
            new KeyInfo(KeyId.VK_DIRECT_7,         new Key( 114, "ATT"           )),
            new KeyInfo(KeyId.VK_DIRECT_8,         new Key( 115, "FREQ_MEM"      )),
            new KeyInfo(KeyId.VK_MEMU_1,           new Key( 2, "RX"            )),
            new KeyInfo(KeyId.VK_MENU_2,           new Key( 3, "SCAN"          )),
            new KeyInfo(KeyId.VK_MENU_3,           new Key( 4, "DISP"          )),
            new KeyInfo(KeyId.VK_MENU_4,           new Key( 5, "CONF"          )),
            new KeyInfo(KeyId.VK_MENU_5,           new Key( 119, "MEM"           )),
            new KeyInfo(KeyId.VK_MENU_6,           new Key( 103, "FILE"          )),
            new KeyInfo(KeyId.VK_MENU_7,           new Key( 87, "REC"           )),
            new KeyInfo(KeyId.VK_MENU_8,           new Key( 39, "LOCK"          )),
            new KeyInfo(KeyId.VK_1,                new Key( 18, "1"             )),
            new KeyInfo(KeyId.VK_2,                new Key( 34, "2"             )),
            new KeyInfo(KeyId.VK_3,                new Key( 82, "3"             )),
            new KeyInfo(KeyId.VK_4,                new Key( 19, "4"             )),
            new KeyInfo(KeyId.VK_5,                new Key( 35, "5"             )),
            new KeyInfo(KeyId.VK_6,                new Key( 83, "6"             )),
            new KeyInfo(KeyId.VK_7,                new Key( 20, "7"             )),
            new KeyInfo(KeyId.VK_8,                new Key( 36, "8"             )),
            new KeyInfo(KeyId.VK_9,                new Key( 84, "9"             )),
            new KeyInfo(KeyId.VK_0,                new Key( 37, "0"             )),
            new KeyInfo(KeyId.VK_SUBSTRACT,        new Key( 21, "MINUS"         )),
            new KeyInfo(KeyId.VK_DECIMAL,          new Key( 85, "PERIOD"        )),
            new KeyInfo(KeyId.VK_UNIT_1,           new Key( 98, "GHZ"           )),
            new KeyInfo(KeyId.VK_UNIT_2,           new Key( 99, "MHZ"           )),
            new KeyInfo(KeyId.VK_UNIT_3,           new Key( 100, "KHZ"           )),
            new KeyInfo(KeyId.VK_UNIT_4,           new Key( 101, "HZ"            )),
            new KeyInfo(KeyId.VK_CONF_BACK,        new Key( 22, "BACK"          )),
            new KeyInfo(KeyId.VK_CONF_CANCEL,      new Key( 38, "CANCEL"        )),
            new KeyInfo(KeyId.VK_CONF_ENTER,       new Key( 86, "ENTER"         )),
            new KeyInfo(KeyId.VK_CONF_ROT_ENTER,   new Key( 12, "ROT_ENTER"     )),
            new KeyInfo(KeyId.VK_CUR_LEFT,         new Key( 103, "LEFT"          )),
            new KeyInfo(KeyId.VK_CUR_UP,           new Key( 118, "UP"            )),
            new KeyInfo(KeyId.VK_CUR_DOWN,         new Key( 7, "DOWN"          )),
            new KeyInfo(KeyId.VK_CUR_RIGHT,        new Key( 23, "RIGHT"         )),
            new KeyInfo(KeyId.VK_ROT_LEFT_FAST,    new Key( 46, ""              )),
            new KeyInfo(KeyId.VK_ROT_LEFT_SLOW,    new Key( 47, "ROT_LEFT_SLOW" )),
            new KeyInfo(KeyId.VK_ROT_RIGHT_SLOW,   new Key( 48, "ROT_RIGHT_SLOW")),
            new KeyInfo(KeyId.VK_ROT_RIGHT_FAST,   new Key( 49, ""              ))
        };

        /// <summary>
        /// Indexes by (int)keyId, so both OTI senders depend on ids from 0 to 49. Any other value
        /// throws IndexOutOfRangeException inside Send, before SendCommand is reached.
        /// </summary>
        public Key KeyIdToKey(KeyId keyId)
        {
            return KeyOTIScancodeTable.s_keyTable[(int)keyId].m_key;
        }
    }
}
