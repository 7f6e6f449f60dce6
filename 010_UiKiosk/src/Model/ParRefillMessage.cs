namespace Ui.Kiosk
{
    public class ParRefillMessage
    {
        public string Notification { get; set; }
    }
}
