/*
 * Maps each KeyId to the label strings drawn on its button through one static array that is
 * indexed by the numeric KeyId value. GetLabels casts the id to int and reads that slot directly.
 * As a result, an entry's position in s_keyTable decides which key receives it, and the m_id
 * stored beside it plays no part. Most keys carry a single label. Digit keys 2 to 9 add their
 * letter group after the digit, and the four unit keys carry three labels each.
 */
using System;

namespace MeltaRel.RemoteDisplay.GUI.KeyLabelTable
{
    public class MrKeyLabelTable : IKeyLabelTable
    {
        public string[] GetLabels(KeyId keyId)
        {
            // No bounds or id check is made, so an id whose value is at or past the table length
            // throws IndexOutOfRangeException. The array returned is the one held in the table, so
            // changing its elements changes what later calls return.
            return s_keyTable[(int)keyId].m_labels;
        }

        //
        // Array of KeyId is neccesary to be align with the KeyIds.
        //
        private struct KeyLabel
        {
            public KeyLabel(KeyId id, string[] labels)
            {
                m_id = id;
                m_labels = labels;
            }

            /// <summary>
            /// GetLabels never reads this field. It records which key each slot holds, so the table
            /// can be checked against the enum by eye.
            /// </summary>
            public KeyId m_id;
            /// <summary>
            /// Holds one string per label on the button. The unit keys for kHz and Hz keep an empty
            /// second string, and the empty keys hold one empty string rather than no strings.
            /// </summary>
            public string[] m_labels;
        }

        /// <summary>
        /// Entries must follow the KeyId order exactly. If an entry were inserted just before VK_1,
        /// GetLabels(VK_1) would return that new entry's labels, and every key after it would shift
        /// by one slot onto its neighbour's labels.
        /// </summary>
        private static readonly KeyLabel[] s_keyTable = new KeyLabel[]{
            new KeyLabel(KeyId.VK_F1, new string[]{"F1"}),
            new KeyLabel(KeyId.VK_F2, new string[]{"F2"}),
            new KeyLabel(KeyId.VK_F3, new string[]{"F3"}),
            new KeyLabel(KeyId.VK_F4, new string[]{"F4"}),
            new KeyLabel(KeyId.VK_F5, new string[]{"F5"}),
            new KeyLabel(KeyId.VK_F6, new string[]{"F6"}),
            new KeyLabel(KeyId.VK_BW_DOWN, new string[]{"BW-"}),
            new KeyLabel(KeyId.VK_BW_UP, new string[]{"BW+"}),
            new KeyLabel(KeyId.VK_MOD_DOWN, new string[]{"MOD-"}),
            new KeyLabel(KeyId.VK_MOD_UP, new string[]{"MOD+"}),

            new KeyLabel(KeyId.VK_LEVEL, new string[]{"LEVEL"}),
            new KeyLabel(KeyId.VK_AFC, new string[]{"AFC"}),
            new KeyLabel(KeyId.VK_ATT, new string[]{"ATT"}),
            new KeyLabel(KeyId.VK_FREQ_MEM, new string[]{"FREQ/MEM"}),
            new KeyLabel(KeyId.VK_RX, new string[]{"RX"}),
            new KeyLabel(KeyId.VK_SCAN, new string[]{"SCAN"}),
            new KeyLabel(KeyId.VK_DISP, new string[]{"DISP"}),
            new KeyLabel(KeyId.VK_CONF, new string[]{"CONF"}),
            new KeyLabel(KeyId.VK_MEM, new string[]{"MEM"}),
            new KeyLabel(KeyId.VK_FILE, new string[]{"FILE"}),
            
            new KeyLabel(KeyId.VK_REC, new string[]{"REC"}),
            new KeyLabel(KeyId.VK_LOCK, new string[]{"LOCK"}),

            new KeyLabel(KeyId.VK_1, new string[]{"1"}),
            new KeyLabel(KeyId.VK_2, new string[]{"2", "ABC"}),
            new KeyLabel(KeyId.VK_3, new string[]{"3", "DEF"}),
            new KeyLabel(KeyId.VK_4, new string[]{"4", "GHI"}),

            new KeyLabel(KeyId.VK_5, new string[]{"5", "JKL"}),
            new KeyLabel(KeyId.VK_6, new string[]{"6", "MNO"}),
            new KeyLabel(KeyId.VK_7, new string[]{"7", "PQRS"}),
            new KeyLabel(KeyId.VK_8, new string[]{"8", "TUV"}),
            
            new KeyLabel(KeyId.VK_9, new string[]{"9", "WXYZ"}),
            new KeyLabel(KeyId.VK_0, new string[]{"0"}),

            new KeyLabel(KeyId.VK_MINUS, new string[]{"-"}),
            new KeyLabel(KeyId.VK_POINT, new string[]{"."}),
            
            new KeyLabel(KeyId.VK_UNIT_1, new string[]{"GHz", "-dBm", "( )"}),
            new KeyLabel(KeyId.VK_UNIT_2, new string[]{"MHz", "dBm", "(m)"}),

            new KeyLabel(KeyId.VK_UNIT_3, new string[]{"kHz", "", "(u)"}),
            new KeyLabel(KeyId.VK_UNIT_4, new string[]{"Hz", "", "(n)"}),

            new KeyLabel(KeyId.VK_BACK, new string[]{"BACK"}),
            new KeyLabel(KeyId.VK_CANCEL, new string[]{"CANCEL"}),
            new KeyLabel(KeyId.VK_ENTER, new string[]{"ENTER"}),
            new KeyLabel(KeyId.VK_ENTER_BIG, new string[]{"Enter"}),

            //
            // Empty Keys
            //
            new KeyLabel(KeyId.VK_EMPTY1, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY2, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY3, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY4, new string[]{""}),

            new KeyLabel(KeyId.VK_EMPTY5, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY6, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY7, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY8, new string[]{""}),


        };
  }
}
