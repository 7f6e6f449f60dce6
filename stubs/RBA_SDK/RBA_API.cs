// Stand-in for the Ingenico RBA SDK (.NET wrapper RBA_SDK), which is not served here. It holds
// only the members IngenicoUC285 calls and answers that no reader is connected.
namespace RBA_SDK
{
    public delegate void PinPadMessageHandler(MESSAGE_ID msgID);

    public delegate void ConnectHandler();

    public delegate void DisconnectHandler();

    public enum ERROR_ID
    {
        E0_SUCCESS,
        NOBRIDGE_ERR,
        NOT_CONNECTED,
    }

    public enum MESSAGE_ID
    {
        M0_CANCEL,
        M7_IDENTITY,
        M9_GET_STATUS,
        M11_GET_CARD_STATUS,
        M13_SET_TRANSACTION_TYPE,
        M14_SET_TOTAL_AMOUNT,
        M23_CARD_READ,
        M61_CONFIG_READ,
        M90_READ_SERVICE_DATA,
        M97_REBOOT,
        M117_READ_EMV,
    }

    public enum PARAMETER_ID
    {
        P0_CARD_STATUS,
        P0_CONFIG_INDEX,
        P0_CONFIG_KIND,
        P0_CONFIG_STATUS,
        P0_DISPLAY_LINE_1,
        P0_ENCRYPTED_TRACK,
        P0_KSN_STATUS,
        P0_KSN_STATUS_READ,
        P0_MANUFACTURING_SERIALNO,
        P0_MODE_EMV,
        P0_READ_CARD_STATUS,
        P0_READ_MODE_EMV,
        P0_SERIAL_NO,
        P0_TOTAL_TAG,
        P0_TRACK1_MASK,
        P0_TRACK2_MASK,
        P0_TRACK_DUKPT,
        P0_TRANSACTION_TYPE,
    }

    public struct RS232_CONFIG
    {
        public int AutoDetect;
        public string ComPort;
    }

    public struct SETTINGS_COMMUNICATION
    {
        public int interface_id;
        public RS232_CONFIG rs232_config;
    }

    public static class RBA_API
    {
        public static PinPadMessageHandler pinpadHandler;

        public static ERROR_ID Initialize() => ERROR_ID.E0_SUCCESS;

        /// <summary>
        /// The handler is dropped here, so no connect notice ever reaches the caller. The RBA SDK
        /// keeps it and calls it when a reader connects.
        /// </summary>
        public static void SetNotifyRbaConnected(ConnectHandler handler) { }

        public static void SetNotifyRbaDisconnected(DisconnectHandler handler) { }

        public static ERROR_ID Connect(SETTINGS_COMMUNICATION settings) => ERROR_ID.NOT_CONNECTED;

        public static ERROR_ID Disconnect() => ERROR_ID.E0_SUCCESS;

        public static ERROR_ID ProcessMessage(MESSAGE_ID msgID) => ERROR_ID.NOT_CONNECTED;

        public static ERROR_ID SetParam(PARAMETER_ID paramID, string value) => ERROR_ID.NOT_CONNECTED;

        public static string GetParam(PARAMETER_ID paramID) => string.Empty;

        public static int GetTagParamLen(MESSAGE_ID msgID) => 0;

        public static int GetTagParam(MESSAGE_ID msgID, out byte[] data)
        {
            data = new byte[0];
            return 0;
        }
    }
}
