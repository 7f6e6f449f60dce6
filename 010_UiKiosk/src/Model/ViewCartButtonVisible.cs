namespace Ui.Kiosk
{
    public class ViewCartButtonVisible
    {
        public bool Visible { get; set; }
    }
}
