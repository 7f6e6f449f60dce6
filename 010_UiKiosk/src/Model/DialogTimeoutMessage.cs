namespace Ui.Kiosk
{
    public class DialogTimeoutMessage
    {
        public string Name { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }
        public string Notification { get; set; }
    }
}
