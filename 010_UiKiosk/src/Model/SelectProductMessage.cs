/*
 * Message payload pairing a chosen product with a notification text, sent by
 * ProductButtonViewModel.
 */
using DataModel;

namespace Ui.Kiosk.Model
{
    public class SelectProductMessage
    {
        public Product Product { get; set; }
        public string Notification { get; set; }
    }
}
