/*
 * Message payload with top and bottom header texts and the visibility to apply to the cart.
 */
using System.Windows;

namespace Ui.Kiosk
{
    public class WelcomeSectionMessage
    {
        public string HeaderOnTheTop { get; set; }
        public string HeaderOnTheBottom { get; set; }
        public Visibility CartVisibility { get; set; }
    }
}
