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

    public class DialogTimeoutMessage
    {
        public string Name { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }
        public string Notification { get; set; }
    }

    /// <summary>
    /// Switches the administration screen to the control of UserControlType.
    /// </summary>
    public class AdministrativeMenuMessage
    {
        public Type UserControlType { get; set; }
        public string Notification { get; set; }
    }

    public class ServiceMessage
    {
        public string Notification { get; set; }
    }

    /// <summary>
    /// On-screen keyboard state, sent by the keyboard and by the forms that open it. TextBoxName
    /// names the form property that receives AllUserEntry.
    /// </summary>
    public class KeyboardWindowMessage
    {
        public string AllUserEntry { get; set; }
        public string HideEntryForPasswords { get; set; }
        public string InputScope { get; set; }
        public string LetterEntry { get; set; }
        public string TextBoxName { get; set; }
        public bool isKeyboardOpen { get; set; }
        public bool isMoveLeft { get; set; }
        public bool isMoveRight { get; set; }
        public bool isDeleteLastLetter { get; set; }
        public bool isDeleteLetters { get; set; }
        public bool MakeInitialCapital { get; set; }
        public int EntryLength { get; set; }
        public int CurrentIndex { get; set; }
        public int NextIndex { get; set; }
        public int CountOfDeletingLetters { get; set; }
    }

    public class HeaderVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }

    public class HotButtonsVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }

    public class HorizontalMenuVisible
    {
        public bool Visible { get; set; }
        public string Notification { get; set; }
    }

    public class ViewCartButtonVisible
    {
        public bool Visible { get; set; }
    }

    public class SwitchKeyboardBarVisibility
    {
        public bool IsVisible { get; set; }
    }

    public class ChangeLanguageMessage
    {
    }

    public class OperatorMenuMessage
    {
        public string Notification { get; set; }
    }

    public class ParRefillMessage
    {
        public string Notification { get; set; }
    }

    public class ShoppingCartCancelledMessage
    {
        public string Notification { get; set; }
    }
}
