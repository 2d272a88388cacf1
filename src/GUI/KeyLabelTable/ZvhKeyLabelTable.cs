/*
 * Supplies button labels for a keypad with keys such as CAL, TRACE, MARKER and PRESET, using a
 * position-indexed lookup: GetLabels casts the KeyId to int and returns that slot of s_keyTable.
 * Several keys split their caption over two strings, for example "FREQ /" and "DIST". Digit keys 2
 * to 9 list their letter group before the digit. Unit keys carry three strings each, and the empty
 * keys at the end hold a single empty string.
 */
using System;

namespace MeltaRel.RemoteDisplay.GUI.KeyLabelTable
{
    public class ZvhKeyLabelTable : IKeyLabelTable
    {
        public string[] GetLabels(KeyId keyId)
        {
            // Lookup does no bounds or id check. A KeyId at or beyond the table length throws
            // IndexOutOfRangeException, and the array returned is the table's own instance, so
            // callers that edit it change later results.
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
            /// GetLabels never reads this field. It records which key a slot is for, so the table
            /// can be compared with the enum by eye.
            /// </summary>
            public KeyId m_id;
            /// <summary>
            /// Each string is one label on the button. The kHz and Hz unit keys keep an empty
            /// second string so their third string stays at index 2.
            /// </summary>
            public string[] m_labels;
        }

        /// <summary>
        /// Order here must match the KeyId order, because the slot alone ties an entry to a key.
        /// VK_EMPTY1 therefore sits between SETUP and PRESET instead of with the other empty keys.
        /// Inserting, removing or swapping any entry would hand every later key the labels of its
        /// neighbour.
        /// </summary>
        private static readonly KeyLabel[] s_keyTable = new KeyLabel[]{
            new KeyLabel(KeyId.VK_F1, new string[]{"F1"}),
            new KeyLabel(KeyId.VK_F2, new string[]{"F2"}),
            new KeyLabel(KeyId.VK_F3, new string[]{"F3"}),
            new KeyLabel(KeyId.VK_F4, new string[]{"F4"}),
            new KeyLabel(KeyId.VK_F5, new string[]{"F5"}),
            new KeyLabel(KeyId.VK_F6, new string[]{"F6"}),

            new KeyLabel(KeyId.VK_CAL, new string[]{"CAL"}),
            new KeyLabel(KeyId.VK_SWP, new string[]{"SWP / BW"}),
            new KeyLabel(KeyId.VK_TRACE, new string[]{"TRACE"}),
            new KeyLabel(KeyId.VK_LINES, new string[]{"LINES"}),

            new KeyLabel(KeyId.VK_MODE_AMPT, new string[]{"MODE"}),
            new KeyLabel(KeyId.VK_MEAS, new string[]{"MEAS"}),
            new KeyLabel(KeyId.VK_MARKER, new string[]{"MARKER"}),
            new KeyLabel(KeyId.VK_MARKERARROW, new string[]{"MKR->"}),
            new KeyLabel(KeyId.VK_FREQ_DIST, new string[]{"FREQ /", "DIST"}),
            new KeyLabel(KeyId.VK_FORMAT_SPAN, new string[]{"FORMAT /", "SPAN"}),
            new KeyLabel(KeyId.VK_SCALE_AMPT, new string[]{"SCALE /", "AMPT"}),
            new KeyLabel(KeyId.VK_WIZARD, new string[]{"WIZARD"}),
            new KeyLabel(KeyId.VK_SAVE_RECALL, new string[]{"SAVE /", "RECALL"}),
            new KeyLabel(KeyId.VK_SETUP, new string[]{"SETUP"}),

            new KeyLabel(KeyId.VK_EMPTY1, new string[]{""}),
            new KeyLabel(KeyId.VK_PRESET, new string[]{"PRESET"}),
            new KeyLabel(KeyId.VK_1, new string[]{"1"}),
            new KeyLabel(KeyId.VK_2, new string[]{"ABC", "2"}),
            new KeyLabel(KeyId.VK_3, new string[]{"DEF", "3"}),
            new KeyLabel(KeyId.VK_4, new string[]{"GHI", "4"}),

            new KeyLabel(KeyId.VK_5, new string[]{"JKL", "5"}),
            new KeyLabel(KeyId.VK_6, new string[]{"MNO", "6"}),
            new KeyLabel(KeyId.VK_7, new string[]{"PQRS", "7"}),
            new KeyLabel(KeyId.VK_8, new string[]{"TUV", "8"}),
            
            new KeyLabel(KeyId.VK_9, new string[]{"WXYZ", "9"}),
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
            new KeyLabel(KeyId.VK_EMPTY2, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY3, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY4, new string[]{""}),

            new KeyLabel(KeyId.VK_EMPTY5, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY6, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY7, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY8, new string[]{""}),
            new KeyLabel(KeyId.VK_EMPTY9, new string[]{""}),
        };
    }
}
