/*
 * A message with no data; its type alone is the signal.
 */
namespace Ui.Kiosk
{
    public class ChangeLanguageMessage
    {
    }
}
