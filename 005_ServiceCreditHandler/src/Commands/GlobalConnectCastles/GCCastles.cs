namespace Service.CreditHandler.Commands.GlobalConnectCastles
{
    /// <summary>
    /// Frame bytes of the GlobalConnect Castles protocol (ResetCommand writes them as literals).
    /// </summary>
    public static class GCCastles
    {
        public const byte STX = 0x02;
        public const byte ETX = 0x03;
    }

    /// <summary>
    /// Command bytes, ASCII like the set (0x35), get (0x36) and reset (0x37) commands.
    /// </summary>
    public enum GCCastlesTransactionCommand : byte
    {
        SALE = 0x31
    }
}
