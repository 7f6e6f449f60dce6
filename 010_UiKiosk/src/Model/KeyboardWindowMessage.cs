namespace Ui.Kiosk
{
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
}
