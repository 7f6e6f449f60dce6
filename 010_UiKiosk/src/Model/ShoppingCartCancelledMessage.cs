namespace Ui.Kiosk
{
    public class ShoppingCartCancelledMessage
    {
        public string Notification { get; set; }
    }
}
