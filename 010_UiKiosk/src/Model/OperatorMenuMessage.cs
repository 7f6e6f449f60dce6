namespace Ui.Kiosk
{
    public class OperatorMenuMessage
    {
        public string Notification { get; set; }
    }
}
