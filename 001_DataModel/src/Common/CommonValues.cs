namespace Common
{
    /// <summary>
    /// Values shared by the services.
    /// </summary>
    public static class CommonValues
    {
        public const string UNHANDLED_EXCEPTION_MSG = "An unhandled exception has occurred";
    }
}
