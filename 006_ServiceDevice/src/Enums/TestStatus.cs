namespace Service.Device.Enums
{
    /// <summary>
    /// Outcome of a device test on the admin screen; the order indexes its colours.
    /// </summary>
    public enum TestStatus
    {
        UNTESTED,
        PASSED,
        FAILED,
        IGNORE,
        OPTIONAL,
        INCOMPLETE,
        RUNNING,
    }
}
