namespace Ui.Kiosk
{
    public class ServiceMessage
    {
        public string Notification { get; set; }
    }
}
