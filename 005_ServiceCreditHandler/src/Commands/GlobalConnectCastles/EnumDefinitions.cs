/*
 * Numeric codes shared by the device commands in this namespace. GCCastlesTransactionResult is the
 * type of the Result read from a reply, and GctSetting values are sent as single setting-code
 * bytes.
 */
namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    public enum GCCastlesTransactionResult
    {
        SUCCESS = 1,
        DECLINED = 2,
        CANCELLED = 3,
        OFFLINE = 4,
        HEARTBEAT = 5,
        ERROR = 9
    }

    public enum GCCastlesDeclineReason
    {
        INSUFFICIENT_FUNDS = 1,
        ACCOUNT_ERROR = 2,
        CREDIT_DECLINED = 3,
        ERROR = 9
    }

    public enum GctHeartbeat
    {
        OFFLINE = 0x31,
        PENDING = 0x32,
        RECEPTION = 0x33,
        IPADDRESS = 0x34
    }

    /// <summary>
    /// Each value is cast to one byte and sent as the setting code by SetSettingsCommand and
    /// GetSettingsCommand, and readSettingData switches on the same byte. A new member needs a
    /// matching case there, or its record is logged as unrecognized and dropped.
    /// </summary>
    public enum GctSetting
    {
        SERIALNUMBER = 0x31,
        OFFLINECC = 0x32,
        RETRYINTERVAL = 0x33,
        MAXRETRIES = 0x34,
        PIGGYBACKRETRIES = 0x35,
        ASSETID = 0x36,
        LICENSEID = 0x37,
        SITEID = 0x38,
        DEVICEID = 0x39,
        USERNAME = 0x40,
        PASSWORD = 0x41,
        MACADDRESS = 0x42,
        ICCID = 0x43,
        VERSION = 0x44,
        ENDPOINT = 0x45,
        OPERATORID = 0x46
    }
}
