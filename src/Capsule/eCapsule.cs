/*
 * Capsule result codes, and indexes into capsule settings.
 */
namespace Capsule
{
    public enum CAPSULE_ERROR
    {
        E_SUCCESS = 0,
        E_INVALID_GACHA_UID,
        E_SOLD_OUT,
        E_INVALID_MONEY,

        /// <summary>
        /// The general failure code is 100, kept apart from the specific codes 1 to 3.
        /// </summary>
        E_ERROR = 100,
    }

    public enum CapsuleDefine
    {
        ON_OFF = 0,
        COST_COIN,
        COST_CASH,

        /// <summary>
        /// Max is 3, the count of settings before it.
        /// </summary>
        Max
    }
}
