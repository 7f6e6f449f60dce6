namespace Ui.Kiosk
{
    public class SwitchKeyboardBarVisibility
    {
        public bool IsVisible { get; set; }
    }
}
