namespace Ui.Kiosk
{
    public class HotButtonsVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }
}
