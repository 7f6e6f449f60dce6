namespace Ui.Kiosk
{
    public class HeaderVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }
}
