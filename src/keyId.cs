/*
 * Enumerates key identifiers, numbered from zero in declaration order: six soft keys, eight direct
 * keys, eight menu keys, ten digits, minus, decimal, four unit keys, and four each of confirm,
 * cursor and rotary keys.
 */
namespace MeltaRel.RemoteDisplay
{
    public enum KeyId
    {
        VK_SOFT1 = 0,
        VK_SOFT2,
        VK_SOFT3,
        VK_SOFT4,
        VK_SOFT5,
        VK_SOFT6,
        VK_DIRECT_1,
        VK_DIRECT_2,
        VK_DIRECT_3,
        VK_DIRECT_4,
        VK_DIRECT_5,
        VK_DIRECT_6,
        VK_DIRECT_7,
        VK_DIRECT_8,
        VK_MEMU_1,
        VK_MENU_2,
        VK_MENU_3,
        VK_MENU_4,
        VK_MENU_5,
        VK_MENU_6,
        VK_MENU_7,
        VK_MENU_8,
        VK_1,
        VK_2,
        VK_3,
        VK_4,
        VK_5,
        VK_6,
        VK_7,
        VK_8,
        VK_9,
        VK_0,
        VK_SUBSTRACT,
        VK_DECIMAL,
        VK_UNIT_1,
        VK_UNIT_2,
        VK_UNIT_3,
        VK_UNIT_4,
        VK_CONF_BACK,
        VK_CONF_CANCEL,
        VK_CONF_ENTER,
        VK_CONF_ROT_ENTER,
        VK_CUR_LEFT,
        VK_CUR_UP,
        VK_CUR_DOWN,
        VK_CUR_RIGHT,
        VK_ROT_LEFT_FAST,
        VK_ROT_LEFT_SLOW,
        VK_ROT_RIGHT_SLOW,
        VK_ROT_RIGHT_FAST,

        /// <summary>
        /// VK_LAST follows the final real key, so its value, 50, equals the number of keys before
        /// it.
        /// </summary>
        VK_LAST
    };
}
