/*
 * Supplies the text shown on each keypad key, looked up by KeyId. A lookup indexes a static array
 * by the id's numeric value, so the table gives the right labels only while its rows stay in KeyId
 * order and cover every id asked for. A key can carry several label strings, such as the letters
 * and digit of a numeric key or the three lines of a unit key.
 */
namespace MeltaRel.RemoteDisplay.GUI.KeyLabelTable
{
    public class FshKeyLabelTable : IKeyLabelTable
    {
        /// <summary>
        /// Row type. m_labels holds the lines handed back to callers, while m_id only records which
        /// id the row belongs to and is never read by GetLabels.
        /// </summary>
        private struct KeyLabel
        {
            public KeyId m_id;
            public string[] m_labels;

            public KeyLabel(KeyId id, string[] labels)
            {
                m_id = id;
                m_labels = labels;
            }
        }

        /// <summary>
        /// Row position n answers the id whose value is n. VK_2 sits at position 23 and yields ABC
        /// and 2, and VK_UNIT_1 yields three lines: GHz, -dBm and ( ). Arrow and rotary ids hold a
        /// single empty string, and ArrowKeys draws its arrows as Bitmap buttons. Inserting or
        /// moving a row shifts every later id onto its neighbour's labels. The 50 rows here line up
        /// position for position with KeyCerdispTable.
        /// </summary>
        private static readonly KeyLabel[] s_keyTable =
            new KeyLabel[]
            {
                new KeyLabel(KeyId.VK_SOFT1,            new string[] { "F1"       }),
                new KeyLabel(KeyId.VK_SOFT2,            new string[] { "F2"       }),
                new KeyLabel(KeyId.VK_SOFT3,            new string[] { "F3"       }),
                new KeyLabel(KeyId.VK_SOFT4,            new string[] { "F4"       }),
                new KeyLabel(KeyId.VK_SOFT5,            new string[] { "F5"       }),
                new KeyLabel(KeyId.VK_SOFT6,            new string[] { "F6"       }),
                new KeyLabel(KeyId.VK_DIRECT_1,         new string[] { "BW"       }),
                new KeyLabel(KeyId.VK_DIRECT_2,         new string[] { "SWEEP"    }),
                new KeyLabel(KeyId.VK_DIRECT_3,         new string[] { "TRACE"    }),
                new KeyLabel(KeyId.VK_DIRECT_4,         new string[] { "LINES"    }),
                new KeyLabel(KeyId.VK_DIRECT_5,         new string[] { "MODE"     }),
                new KeyLabel(KeyId.VK_DIRECT_6,         new string[] { "MEAS"     }),
                new KeyLabel(KeyId.VK_DIRECT_7,         new string[] { "MARKER"   }),
                new KeyLabel(KeyId.VK_DIRECT_8,         new string[] { "MKR->"    }),
                new KeyLabel(KeyId.VK_MEMU_1,           new string[] { "FREQ"     }),
                new KeyLabel(KeyId.VK_MENU_2,           new string[] { "SPAN"     }),
                new KeyLabel(KeyId.VK_MENU_3,           new string[] { "AMPT"     }),
                new KeyLabel(KeyId.VK_MENU_4,           new string[] { "USER"     }),
                new KeyLabel(KeyId.VK_MENU_5,           new string[] { "SAVE /", 
                                                                       "RECALL"   }),
                new KeyLabel(KeyId.VK_MENU_6,           new string[] { "SETUP"    }),
                new KeyLabel(KeyId.VK_MENU_7,           new string[] { "",        }),
                new KeyLabel(KeyId.VK_MENU_8,           new string[] { "PRESET"   }),
                new KeyLabel(KeyId.VK_1,                new string[] { "1"        }),
                new KeyLabel(KeyId.VK_2,                new string[] { "ABC", 
                                                                       "2"        }),
                new KeyLabel(KeyId.VK_3,                new string[] { "DEF", 
                                                                       "3"        }),
                new KeyLabel(KeyId.VK_4,                new string[] { "GHI",
                                                                       "4"        }),
                new KeyLabel(KeyId.VK_5,                new string[] { "JKL", 
                                                                       "5"        }),
                new KeyLabel(KeyId.VK_6,                new string[] { "MNO",
                                                                       "6"        }),
                new KeyLabel(KeyId.VK_7,                new string[] { "PQRS", 
                                                                       "7"        }),
                new KeyLabel(KeyId.VK_8,                new string[] { "TUV", 
                                                                       "8"        }),
                new KeyLabel(KeyId.VK_9,                new string[] { "WXYZ", 
                                                                       "9"        }),
                new KeyLabel(KeyId.VK_0,                new string[] { "0"        }),
                new KeyLabel(KeyId.VK_SUBSTRACT,        new string[] { "-"        }),
                new KeyLabel(KeyId.VK_DECIMAL,          new string[] { "."        }),
                new KeyLabel(KeyId.VK_UNIT_1,           new string[] { "GHz",
                                                                       "-dBm",
                                                                       "( )"      }),
                new KeyLabel(KeyId.VK_UNIT_2,           new string[] { "MHz",
                                                                       "dBm",
                                                                       "(m)"      }),
                new KeyLabel(KeyId.VK_UNIT_3,           new string[] { "kHz",
                                                                       "",
                                                                       "(u)"      }),
                new KeyLabel(KeyId.VK_UNIT_4,           new string[] { "Hz",
                                                                       "",
                                                                       "(n)"      }),
                new KeyLabel(KeyId.VK_CONF_BACK,        new string[] { "BACK"     }),
                new KeyLabel(KeyId.VK_CONF_CANCEL,      new string[] { "CANCEL"   }),
                new KeyLabel(KeyId.VK_CONF_ENTER,       new string[] { "ENTER"    }),
                new KeyLabel(KeyId.VK_CONF_ROT_ENTER,   new string[] { "Enter"    }),
                new KeyLabel(KeyId.VK_CUR_LEFT,         new string[] { ""         }),
                new KeyLabel(KeyId.VK_CUR_UP,           new string[] { ""         }),
                new KeyLabel(KeyId.VK_CUR_DOWN,         new string[] { ""         }),
                new KeyLabel(KeyId.VK_CUR_RIGHT,        new string[] { ""         }),
                new KeyLabel(KeyId.VK_ROT_LEFT_FAST,    new string[] { ""         }),
                new KeyLabel(KeyId.VK_ROT_LEFT_SLOW,    new string[] { ""         }),
                new KeyLabel(KeyId.VK_ROT_RIGHT_SLOW,   new string[] { ""         }),
                new KeyLabel(KeyId.VK_ROT_RIGHT_FAST,   new string[] { ""         })
            };


        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that writes into it changes the
        /// labels for every later lookup. An id whose value lies outside 0 to 49 makes the indexer
        /// throw IndexOutOfRangeException.
        /// </summary>
        public string[] GetLabels(KeyId keyId)
        {
            return FshKeyLabelTable.s_keyTable[(int)keyId].m_labels;
        }
    }
}
