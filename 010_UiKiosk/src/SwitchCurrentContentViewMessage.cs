/*
 * Message payload naming a user-control type to show, with a notification string.
 */
using System;
using System.Windows;

namespace Ui.Kiosk
{
    public class SwitchCurrentContentViewMessage
    {
        public Type UserControlType { get; set; }
        public string Notification { get; set; }
    }
}
