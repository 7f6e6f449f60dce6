namespace Ui.Kiosk
{
    public class HorizontalMenuVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }
}
