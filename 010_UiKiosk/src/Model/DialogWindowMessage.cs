using System;

namespace Ui.Kiosk
{
    /// <summary>
    /// Opens the control of UserControlType as a dialog; a null type closes the open dialog.
    /// With DialogTimeout set, the dialog host sends that message back when Timeout (ms) runs out.
    /// </summary>
    public class DialogWindowMessage
    {
        public Type UserControlType { get; set; }
        public DialogTimeoutMessage DialogTimeout { get; set; }
        public string Notification { get; set; }
    }
}
