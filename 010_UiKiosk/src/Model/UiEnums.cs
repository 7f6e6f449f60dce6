using System;
using System.ComponentModel;
using System.Reflection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Keyboard layouts, by the InputScope name the keyboard takes.
    /// </summary>
    public enum KeyboardPanelList
    {
        Default
    }

    /// <summary>
    /// Notifications of the stored-value dialogs, sent by name.
    /// </summary>
    public enum StoredValueDialogNotificationTypes
    {
        GoBackToAccountManager,
        StoredValueManageAccount
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// The value's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }
    }
}
