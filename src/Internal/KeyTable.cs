/*
 * Maps each KeyId to a Key through a fixed table, which KeyData uses when it writes a key out. The
 * lookup indexes the array by the id's integer value and ignores the stored id, so the KeyId order
 * and the table order must stay in step.
 */
namespace MeltaRel.RemoteDisplay.Internal
{
public static class KeyTable
{
	/// <summary>
	/// Looks up by position rather than by searching m_id; an id whose integer value is negative or
	/// 50 or more throws IndexOutOfRangeException.
	/// </summary>
	public static Key KeyIdToKey(KeyId keyId)
	{
		return s_keyTable[(int)keyId].m_key;
	}

	private struct KeyInfo
	{
		public KeyInfo(KeyId id, Key key)
		{
			m_id = id;
			m_key = key;
		}
		/// <summary>
		/// Stored with each entry but never read by KeyIdToKey; only the entry's position in
		/// s_keyTable decides the lookup.
		/// </summary>
		public KeyId m_id;
		public Key m_key;
	}

	/// <summary>
	/// Fifty entries, at positions 0 to 49, each given a Key built from its own position: the entry
	/// at position 6 is VK_DIRECT_1 with new Key(6). Inserting or reordering entries shifts every
	/// later key and breaks the lookup unless KeyId changes the same way.
	/// </summary>
	private static readonly KeyInfo[] s_keyTable = new KeyInfo[]
	{
		new KeyInfo(KeyId.VK_SOFT1, new Key(0)),
		new KeyInfo(KeyId.VK_SOFT2, new Key(1)),
		new KeyInfo(KeyId.VK_SOFT3, new Key(2)),
		new KeyInfo(KeyId.VK_SOFT4, new Key(3)),
		new KeyInfo(KeyId.VK_SOFT5, new Key(4)),
		new KeyInfo(KeyId.VK_SOFT6, new Key(5)),
		new KeyInfo(KeyId.VK_DIRECT_1, new Key(6)),
		new KeyInfo(KeyId.VK_DIRECT_2, new Key(7)),
		new KeyInfo(KeyId.VK_DIRECT_3, new Key(8)),
		new KeyInfo(KeyId.VK_DIRECT_4, new Key(9)),
		new KeyInfo(KeyId.VK_DIRECT_5, new Key(10)),
		new KeyInfo(KeyId.VK_DIRECT_6, new Key(11)),
		new KeyInfo(KeyId.VK_DIRECT_7, new Key(12)),
		new KeyInfo(KeyId.VK_DIRECT_8, new Key(13)),
		new KeyInfo(KeyId.VK_MEMU_1, new Key(14)),
		new KeyInfo(KeyId.VK_MENU_2, new Key(15)),
		new KeyInfo(KeyId.VK_MENU_3, new Key(16)),
		new KeyInfo(KeyId.VK_MENU_4, new Key(17)),
		new KeyInfo(KeyId.VK_MENU_5, new Key(18)),
		new KeyInfo(KeyId.VK_MENU_6, new Key(19)),
		new KeyInfo(KeyId.VK_MENU_7, new Key(20)),
		new KeyInfo(KeyId.VK_MENU_8, new Key(21)),
		new KeyInfo(KeyId.VK_1, new Key(22)),
		new KeyInfo(KeyId.VK_2, new Key(23)),
		new KeyInfo(KeyId.VK_3, new Key(24)),
		new KeyInfo(KeyId.VK_4, new Key(25)),
		new KeyInfo(KeyId.VK_5, new Key(26)),
		new KeyInfo(KeyId.VK_6, new Key(27)),
		new KeyInfo(KeyId.VK_7, new Key(28)),
		new KeyInfo(KeyId.VK_8, new Key(29)),
		new KeyInfo(KeyId.VK_9, new Key(30)),
		new KeyInfo(KeyId.VK_0, new Key(31)),
		new KeyInfo(KeyId.VK_SUBSTRACT, new Key(32)),
		new KeyInfo(KeyId.VK_DECIMAL, new Key(33)),
		new KeyInfo(KeyId.VK_UNIT_1, new Key(34)),
		new KeyInfo(KeyId.VK_UNIT_2, new Key(35)),
		new KeyInfo(KeyId.VK_UNIT_3, new Key(36)),
		new KeyInfo(KeyId.VK_UNIT_4, new Key(37)),
		new KeyInfo(KeyId.VK_CONF_BACK, new Key(38)),
		new KeyInfo(KeyId.VK_CONF_CANCEL, new Key(39)),
		new KeyInfo(KeyId.VK_CONF_ENTER, new Key(40)),
		new KeyInfo(KeyId.VK_CONF_ROT_ENTER, new Key(41)),
		new KeyInfo(KeyId.VK_CUR_LEFT, new Key(42)),
		new KeyInfo(KeyId.VK_CUR_UP, new Key(43)),
		new KeyInfo(KeyId.VK_CUR_DOWN, new Key(44)),
		new KeyInfo(KeyId.VK_CUR_RIGHT, new Key(45)),
		new KeyInfo(KeyId.VK_ROT_LEFT_FAST, new Key(46)),
		new KeyInfo(KeyId.VK_ROT_LEFT_SLOW, new Key(47)),
		new KeyInfo(KeyId.VK_ROT_RIGHT_SLOW, new Key(48)),
		new KeyInfo(KeyId.VK_ROT_RIGHT_FAST, new Key(49)),
	};
}

}
