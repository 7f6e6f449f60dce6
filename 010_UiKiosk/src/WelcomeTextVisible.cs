/*
 * Message payload carrying a visibility flag and a notification string.
 */
namespace Ui.Kiosk
{
    public class WelcomeTextVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }
}
