using System;

namespace Ui.Kiosk
{
    /// <summary>
    /// Switches the administration screen to the control of UserControlType.
    /// </summary>
    public class AdministrativeMenuMessage
    {
        public Type UserControlType { get; set; }
        public string Notification { get; set; }
    }
}
