using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ui.Kiosk
{
    /// <summary>
    /// Keeps its own copy of the text being edited, with the caret and length, and reports every
    /// edit as a KeyboardWindowMessage through WeakReferenceMessenger. Each message carries the
    /// whole entry, the key pressed, the caret before the edit (CurrentIndex) and where it should
    /// land afterwards (NextIndex).
    /// </summary>
    public class KeyboardViewModel : ObservableObject
    {
        /// <summary>
        /// collapsed default "abc" keyboards
        /// </summary>
        private Visibility defaultKeyboardVisibility;
        /// <summary>
        /// collapsed number keyboard
        /// </summary>
        private Visibility numberKeyboardVisibility;
        /// <summary>
        /// collapsed symbol keyboard
        /// </summary>
        private Visibility symbolKeyboardVisibility;
        /// <summary>
        /// collapsed filling email address suggestions
        /// </summary>
        private Visibility fillingEmailAdressVisibility;
        /// <summary>
        /// Make 'capital letter' keyboards to display letters
        /// </summary>
        private Visibility makeCapitalButtonVisibility;
        /// <summary>
        /// make letters in lower case
        /// </summary>
        private Visibility keepCapitalLetterButtonVisibility;
        /// <summary>
        /// Visibility of Button 'ABC'
        /// </summary>
        private Visibility visibilityABCKeyboardButton;
        /// <summary>
        /// 'hidden numpad' button id will contain keyboard number button
        /// </summary>
        private Visibility numberForABCKeyboardVisibility;
        private Visibility keyboardBarVisibility;
        /// <summary>
        /// The whole keyboard; a form hides it while a PIN is shown in plain text (SwitchKeyboardBarVisibility).
        /// </summary>
        public Visibility KeyboardBarVisibility { get => keyboardBarVisibility; set => SetProperty(ref keyboardBarVisibility, value); }
        /// <summary>
        /// keep user entry records
        /// </summary>
        private string userEntry;
        /// <summary>
        /// keep to share information about filling email address
        /// </summary>
        private string emailAddressToChoose;
        /// <summary>
        /// keyboard window message
        /// </summary>
        private KeyboardWindowMessage keyboardWindowMessageForOpeningKeyboard;

        /// <summary>
        /// the button use to close the keyboard
        /// </summary>
        public ICommand ReturnWelcome { get; set; }

        /// <summary>
        /// The ABC keyboard command
        /// </summary>
        public ICommand OpenABCCommand { get; set; }

        /// <summary>
        /// The ViewLoaded command
        /// </summary>
        public ICommand ViewLoadedCommand { get; set; }

        /// <summary>
        /// The ViewUnloaded command
        /// </summary>
        public ICommand ViewUnloadedCommand { get; set; }

        /// <summary>
        /// The number keyboard command
        /// </summary>
        public ICommand OpenNumberKeyboardCommand { get; set; }

        /// <summary>
        /// The special symbols keyboard command
        /// </summary>
        public ICommand OpenSymbolsKeyboardCommand { get; set; }
        public ICommand CapitalLetterCommand { get; set; }
        public ICommand LowerCaseLetterCommand { get; set; }
        /// <summary>
        /// Inserts the current suggestion through LetterButtonClicked.
        /// </summary>
        public ICommand EmailAddressToChooseCommand { get; set; }

        /// <summary>
        /// Toggles the digit row shown on the letter layout.
        /// </summary>
        public ICommand OpenDefaultNumberKeyboardCommand { get; set; }

        /// <summary>
        /// Keyboard letters command
        /// </summary>
        public ICommand LetterButtonCommand { get; set; }

        /// <summary>
        /// Number keyboard command
        /// </summary>
        public ICommand NumberButtonCommand { get; set; }
        /// <summary>
        /// Symbol keyboard command
        /// </summary>
        public ICommand SymbolButtonCommand { get; set; }

        /// <summary>
        /// when user click move left arrow button
        /// </summary>
        public ICommand isMoveLeftCommand { get; set; }

        /// <summary>
        /// when user click move right 
        /// </summary>
        public ICommand isMoveRightCommand { get; set; }

        /// <summary>
        /// user clicked delete last command
        /// </summary>
        public ICommand DeleteLastCommand { get; set; }

        /// <summary>
        /// Get and set defaultKeyboardVisibility for collapsed default "abc" keyboards
        /// </summary>
        public Visibility DefaultKeyboardVisibility
        {
            get => defaultKeyboardVisibility;
            set
            {
                defaultKeyboardVisibility = value;
                OnPropertyChanged("DefaultKeyboardVisibility");
            }
        }

        /// <summary>
        /// Get and set numberKeyboardVisibility for collapsed number keyboards
        /// </summary>
        public Visibility NumberKeyboardVisibility
        {
            get => numberKeyboardVisibility;
            set
            {
                numberKeyboardVisibility = value;
                OnPropertyChanged("NumberKeyboardVisibility");
            }
        }

        /// <summary>
        /// Get and set symbolKeyboardVisibility for collapsed symbol keyboards
        /// </summary>
        public Visibility SymbolKeyboardVisibility
        {
            get => symbolKeyboardVisibility;
            set
            {
                symbolKeyboardVisibility = value;
                OnPropertyChanged("SymbolKeyboardVisibility");
            }
        }

        /// <summary>
        /// Get and set FillingEmailAdressVisibility for filling email address suggestions
        /// </summary>
        public Visibility FillingEmailAdressVisibility
        {
            get => fillingEmailAdressVisibility;
            set
            {
                fillingEmailAdressVisibility = value;
                OnPropertyChanged("FillingEmailAdressVisibility");
            }
        }

        /// <summary>
        /// Get and set MakeCapitalButtonVisibility to make 'capital letter' keyboards to display letters
        /// </summary>
        public Visibility MakeCapitalButtonVisibility
        {
            get => makeCapitalButtonVisibility;
            set
            {
                makeCapitalButtonVisibility = value;
                OnPropertyChanged("MakeCapitalButtonVisibility");
            }
        }

        /// <summary>
        /// Get and set KeepCapitalLetterButtonVisibility to make letters in lower case
        /// </summary>
        public Visibility KeepCapitalLetterButtonVisibility
        {
            get => keepCapitalLetterButtonVisibility;
            set
            {
                keepCapitalLetterButtonVisibility = value;
                OnPropertyChanged("KeepCapitalLetterButtonVisibility");
            }
        }

        /// <summary>
        /// Get and set Visibility to hide or Display Button ABC
        /// </summary>
        public Visibility VisibilityABCKeyboardButton
        {
            get => visibilityABCKeyboardButton;
            set
            {
                visibilityABCKeyboardButton = value;
                OnPropertyChanged("VisibilityABCKeyboardButton");
            }
        }

        /// <summary>
        /// Get and set NumberForABCKeyboardVisibility to hide or display number keyboard when ABC keyboard button in Click
        /// </summary>
        public Visibility NumberForABCKeyboardVisibility
        {
            get => numberForABCKeyboardVisibility;
            set
            {
                numberForABCKeyboardVisibility = value;
                OnPropertyChanged("NumberForABCKeyboardVisibility");
            }
        }

        /// <summary>
        /// Get and set UserEntry contains user keyboard input
        /// </summary>
        public string UserEntry
        {
            get => userEntry;
            set
            {
                userEntry = value;
                OnPropertyChanged("UserEntry");
            }
        }

        /// <summary>
        /// Get and set EmailAddressToChoose to fill email inside user entry
        /// </summary>
        public string EmailAddressToChoose
        {
            get => emailAddressToChoose;
            set
            {
                emailAddressToChoose = value;
                OnPropertyChanged("EmailAddressToChoose");
            }
        }

        /// <summary>
        /// Get and set keyboardWindowMessageForOpeningKeyboard 
        /// </summary>
        public KeyboardWindowMessage KeyboardWindowMessageForOpeningKeyboard
        {
            get => keyboardWindowMessageForOpeningKeyboard;
            set
            {
                keyboardWindowMessageForOpeningKeyboard = value;
                OnPropertyChanged("KeyboardWindowMessageForOpeningKeyboard");
            }
        }

        /// <summary>
        /// Get and set MyProperty
        /// </summary>
        public int MyProperty { get; set; }

        /// <summary>
        /// Get and set CurrentIndexOfCaret
        /// </summary>
        public int CurrentIndexOfCaret { get; set; }

        /// <summary>
        /// Get and set CurrentEntryLength
        /// </summary>
        public int CurrentEntryLength { get; set; }

        /// <summary>
        /// Get and set isMoveLeftClicked
        /// </summary>
        public bool isMoveLeftClicked { get; set; }

        /// <summary>
        /// Get and set isMoveRightClicked
        /// </summary>
        public bool isMoveRightClicked { get; set; }

        /// <summary>
        /// Get and set isSuggestEmailOn
        /// </summary>
        public bool isSuggestEmailOn { get; set; }

        /// <summary>
        /// Get and set isSuggestedEmailClicked
        /// </summary>
        public bool isSuggestedEmailClicked { get; set; }

        /// <summary>
        /// Get and set isEmptyTextboxAsDefault
        /// </summary>
        public bool isEmptyTextboxAsDefault { get; set; }

        /// <summary>
        /// Get and set TextBoxName
        /// </summary>
        public string TextBoxName { get; set; }

        /// <summary>
        /// Get and set InputScope
        /// </summary>
        public string InputScope { get; set; }

        /// <summary>
        /// Get and set HideEntryForPasswords
        /// </summary>
        public string HideEntryForPasswords { get; set; }

        /// <summary>
        /// Get and set InnerGrid
        /// </summary>
        public Grid InnerGrid { get; set; }

        /// <summary>
        /// Get and set isProductSearchOne
        /// </summary>
        public bool isProductSearchOne { get; set; }

        /// <summary>
        /// checking user entry
        /// </summary>
        private string CheckEmailUserEnter = string.Empty;

        /// <summary>
        /// KeyboardViewModel, constructor of KeyboardViewModel, collapsed all collapsable objects of the KeyboardViewModel, set new to some string variavle, show the keyboard for the current input scope
        /// </summary>
        public KeyboardViewModel()
        {
            ReturnWelcome = new RelayCommand(Return);
            OpenABCCommand = new RelayCommand<string>(OpenABC);
            ViewLoadedCommand = new RelayCommand(Loaded);
            ViewUnloadedCommand = new RelayCommand(Unloaded);
            OpenNumberKeyboardCommand = new RelayCommand(OpenNumberKeyboard);
            OpenSymbolsKeyboardCommand = new RelayCommand(OpenSymbolsKeyboard);
            LetterButtonCommand = new RelayCommand<string>(LetterButtonClicked);
            SymbolButtonCommand = new RelayCommand<string>(SymbolButtonClicked);
            isMoveLeftCommand = new RelayCommand(isMoveLeft);
            isMoveRightCommand = new RelayCommand(isMoveRight);
            DeleteLastCommand = new RelayCommand(DeleteLast);
            NumberButtonCommand = new RelayCommand<string>(NumberButton);
            EmailAddressToChooseCommand = new RelayCommand<string>(EmailAddressToChooseClicked);
            OpenDefaultNumberKeyboardCommand = new RelayCommand(OpenDefaultNumberKeyboard);
            MakeCapitalButtonVisibility = Visibility.Visible;
            KeepCapitalLetterButtonVisibility = Visibility.Hidden;
            MakeCapitalButtonVisibility = Visibility.Visible;
            KeepCapitalLetterButtonVisibility = Visibility.Hidden;
            FillingEmailAdressVisibility = Visibility.Hidden;
            VisibilityABCKeyboardButton = Visibility.Visible;
            NumberForABCKeyboardVisibility = Visibility.Hidden;
            // InputScope is still null here, so ShowKeyboard falls through to the number layout
            // until a message sets a scope.
            ShowKeyboard(InputScope);
            isEmptyTextboxAsDefault = false;
            isProductSearchOne = false;
        }

        /// <summary>
        /// Loaded, default changed keyboard and connecting between this keyboard view model and main keyboard view model
        /// </summary>
        private void Loaded()
        {
            // This instance is registered for the same message type it sends. Every Send below
            // therefore also comes back through KeyboardMessage before Send returns. That echo is
            // what moves the caret: CurrentIndexOfCaret becomes the sent NextIndex and
            // CurrentEntryLength the sent EntryLength. Registering must stay ahead of the sends in
            // this method, or the opening caret is never stored.
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                KeyboardMessage(m);
            });
            WeakReferenceMessenger.Default.Register<SwitchKeyboardBarVisibility>(this, (r, m) => KeyboardBarVisibility = m.IsVisible ? Visibility.Visible : Visibility.Collapsed);

            HideEntryForPasswords = string.Empty;

            // KeyboardWindowMessageForOpeningKeyboard must be set before the view loads. A null or
            // empty AllUserEntry opens an empty field with the caret at 0.
            var AllUserEntry = string.IsNullOrEmpty(KeyboardWindowMessageForOpeningKeyboard.AllUserEntry) ? "" : KeyboardWindowMessageForOpeningKeyboard.AllUserEntry;

            if (!string.IsNullOrEmpty(AllUserEntry))
            {
                UserEntry = AllUserEntry;
                // Sends the prefilled text with the caret at its end; for example, "abc" gives
                // EntryLength, CurrentIndex and NextIndex all equal to 3.
                WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                {
                    AllUserEntry = AllUserEntry,
                    InputScope = KeyboardWindowMessageForOpeningKeyboard.InputScope,
                    TextBoxName = KeyboardWindowMessageForOpeningKeyboard.TextBoxName,
                    isKeyboardOpen = true,
                    LetterEntry = "",
                    isMoveLeft = false,
                    isMoveRight = false,
                    isDeleteLastLetter = false,
                    EntryLength = AllUserEntry.Length,
                    CurrentIndex = AllUserEntry.Length,
                    NextIndex = AllUserEntry.Length,
                    MakeInitialCapital = KeyboardWindowMessageForOpeningKeyboard.MakeInitialCapital,
                });
            }
            else
            {
                UserEntry = "";
                WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                {
                    AllUserEntry = AllUserEntry,
                    InputScope = KeyboardWindowMessageForOpeningKeyboard.InputScope,
                    TextBoxName = KeyboardWindowMessageForOpeningKeyboard.TextBoxName,
                    isKeyboardOpen = true,
                    LetterEntry = "",
                    isMoveLeft = false,
                    isMoveRight = false,
                    isDeleteLastLetter = false,
                    EntryLength = 0,
                    CurrentIndex = 0,
                    NextIndex = 0,
                    MakeInitialCapital = KeyboardWindowMessageForOpeningKeyboard.MakeInitialCapital,
                });
            }
        }

        /// <summary>
        /// unloaded, disconnect from main keyboard view model
        /// </summary>
        private void Unloaded()
        {
            // Unregistered first so the resets below, and later messages from other senders, no
            // longer reach KeyboardMessage. Suggestion state is cleared so the next opening starts
            // without it.
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SwitchKeyboardBarVisibility>(this);
            KeyboardBarVisibility = Visibility.Visible;
            isSuggestEmailOn = false;
            isSuggestedEmailClicked = false;
            UserEntry = string.Empty;
            FillingEmailAdressVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// receive keyboard message within changing of user entry
        /// </summary>
        /// <param name="m"></param>
        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            // The caret takes NextIndex, not CurrentIndex, so a sender states where the caret
            // should be after its edit. Messages from any other sender of this type also reset
            // caret, length, text box name and input scope here, and reselect the layout.
            CurrentIndexOfCaret = m.NextIndex;
            CurrentEntryLength = m.EntryLength;
            isMoveLeftClicked = m.isMoveLeft;
            isMoveRightClicked = m.isMoveRight;

            TextBoxName = m.TextBoxName;
            InputScope = m.InputScope;
            ShowKeyboard(InputScope);
            // A form that hid the keyboard reopens it by sending its entry again.
            if (m.isKeyboardOpen)
            {
                KeyboardBarVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// default keyboard show
        /// </summary>
        /// <param name="InputScope"></param>
        private void ShowKeyboard(string InputScope)
        {
            // Only these three scopes get the letter layout. Any other value, null or empty
            // included, gets the number layout.
            if (InputScope == "Default" || InputScope == "EmailSmtpAddress" || InputScope == "Password")
            {
                OpenABC(InputScope);
            }
            else
            {
                OpenNumberKeyboard();
            }
        }

        /// <summary>
        /// if email address filling suggestion clicked
        /// </summary>
        /// <param name="email"></param>
        private void EmailAddressToChooseClicked(string email)
        {
            // Sets the flag that makes LetterButtonClicked swap the typed fragment for the
            // suggestion.
            isSuggestedEmailClicked = true;
            LetterButtonClicked(email);
        }

        /// <summary>
        /// user entry numbers control, check and transfer it to main user entry field and then send to other keyboard view model
        /// </summary>
        /// <param name="number"></param>
        private void NumberButton(string number)
        {
            // Cleared first, so the loops below rebuild the mask with exactly one '*' per
            // character instead of adding to the previous mask.
            HideEntryForPasswords = string.Empty;

            //No more than 6 entries when inputScope in Password
            if (InputScope == "Password" && UserEntry.Length > 5)
            {
                return;
            }

            // A lone "0" or an empty entry is replaced rather than appended to, so "0" then 5
            // gives "5", not "05". The caret position is not used here.
            if (UserEntry == "0" && UserEntry.Length == 1 || UserEntry == "" && UserEntry.Length == 0)
            {
                UserEntry = number;

                if (InputScope == "Password")
                {
                    for (int i = 0; i < UserEntry.Length; i++)
                    {
                        HideEntryForPasswords += "*";
                    }
                }

                // From an empty box the caret moves from 0 to 1. Replacing a "0" keeps the length
                // at 1, so the caret stays where it was.
                if (isEmptyTextboxAsDefault)
                {
                    WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                    {
                        AllUserEntry = UserEntry,
                        InputScope = InputScope,
                        TextBoxName = TextBoxName,
                        isKeyboardOpen = true,
                        LetterEntry = number,
                        isMoveLeft = false,
                        isMoveRight = false,
                        isDeleteLastLetter = false,
                        EntryLength = UserEntry.Length,
                        HideEntryForPasswords = HideEntryForPasswords,
                        CurrentIndex = CurrentIndexOfCaret,
                        NextIndex = CurrentIndexOfCaret + 1
                    });
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                    {
                        AllUserEntry = UserEntry,
                        InputScope = InputScope,
                        TextBoxName = TextBoxName,
                        isKeyboardOpen = true,
                        LetterEntry = number,
                        isMoveLeft = false,
                        isMoveRight = false,
                        isDeleteLastLetter = false,
                        EntryLength = UserEntry.Length,
                        HideEntryForPasswords = HideEntryForPasswords,
                        CurrentIndex = CurrentIndexOfCaret,
                        NextIndex = CurrentIndexOfCaret,
                    });
                }
            }
            else
            {
                // Digits are appended to the end of the entry, not inserted at the caret.
                UserEntry += number;

                //Transform phone number in format
                if (InputScope == "TelephoneNumber")
                {
                    // Strips the brackets and dash already shown, then rebuilds the format from
                    // the digits alone. Up to 3 digits stay plain, 4 to 6 get "(xxx)", and 7 or
                    // more also get a dash after the sixth digit.
                    UserEntry = Regex.Replace(UserEntry, "[^\\d]", "");
                    var formattedNumber = new StringBuilder(UserEntry);

                    if (UserEntry.Length > 6)
                    {
                        // Marks go in from the highest index down, so each insert leaves the lower
                        // digit positions unchanged. Example: "1234567" becomes "123456-7", then
                        // "123)456-7", then "(123)456-7".
                        formattedNumber.Insert(6, '-');
                        formattedNumber.Insert(3, ')');
                        formattedNumber.Insert(0, '(');

                        // Only the press that first adds a mark moves the caret further. On later
                        // presses the marks already exist and NextIndex + 1 is enough. Example:
                        // "(123)456" with caret 8, press 7, gives "(123)456-7"; the caret goes to
                        // 9, and plus one lands on 10, the end.
                        if (UserEntry.Length == 7)
                        {
                            CurrentIndexOfCaret += 1;
                        }
                    }
                    else if (UserEntry.Length > 3)
                    {
                        formattedNumber.Insert(3, ')');
                        formattedNumber.Insert(0, '(');

                        // Example: "123" with caret 3, press 4, gives "(123)4"; the caret goes to
                        // 5, and plus one lands on 6, after the new digit.
                        if (UserEntry.Length == 4)
                        {
                            CurrentIndexOfCaret += 2;
                        }
                    }

                    UserEntry = formattedNumber.ToString();
                }

                if (InputScope == "Password")
                {
                    for (int i = 0; i < UserEntry.Length; i++)
                    {
                        HideEntryForPasswords += "*";
                    }
                }

                WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                {
                    AllUserEntry = UserEntry,
                    InputScope = InputScope,
                    TextBoxName = TextBoxName,
                    isKeyboardOpen = true,
                    LetterEntry = number,
                    isMoveLeft = false,
                    isMoveRight = false,
                    isDeleteLastLetter = false,
                    EntryLength = UserEntry.Length,
                    HideEntryForPasswords = HideEntryForPasswords,
                    CurrentIndex = CurrentIndexOfCaret,
                    NextIndex = CurrentIndexOfCaret + 1
                });
            }
        }

        /// <summary>
        /// last added user entry deleted
        /// </summary>
        private void DeleteLast()
        {
            HideEntryForPasswords = string.Empty;

            // Nothing is deleted when the field is empty, when the caret is at the start, or when
            // the entry is exactly "0".
            if (CurrentEntryLength > 0 && UserEntry != "0" && CurrentIndexOfCaret > 0)
            {
                // CurrentEntryLength is the length from the last echoed message, not
                // UserEntry.Length. With the caret at the end the last character goes; otherwise
                // the one just before the caret goes.
                if (CurrentIndexOfCaret == CurrentEntryLength)
                {
                    UserEntry = UserEntry.Substring(0, UserEntry.Length - 1);
                    // Deleting the only character leaves UserEntry empty, so NextIndex takes the
                    // first arm of the nested condition, which is 0 here.
                    if (isEmptyTextboxAsDefault && CurrentIndexOfCaret == 1 && CurrentEntryLength == 1)
                    {
                        WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                        {
                            AllUserEntry = UserEntry,
                            InputScope = InputScope,
                            TextBoxName = TextBoxName,
                            isKeyboardOpen = true,
                            isDeleteLetters = false,
                            isDeleteLastLetter = true,
                            EntryLength = UserEntry.Length,
                            CurrentIndex = CurrentIndexOfCaret - 1,
                            NextIndex = UserEntry.Length <= 0 ? CurrentIndexOfCaret - 1 : CurrentIndexOfCaret != CurrentEntryLength ? CurrentIndexOfCaret : CurrentIndexOfCaret = CurrentIndexOfCaret - 1
                        });
                    }
                    else if (!isEmptyTextboxAsDefault && CurrentIndexOfCaret == 1 && CurrentEntryLength == 1 && (InputScope == "Default" || InputScope == "EmailSmtpAddress" || InputScope == "Password"))
                    {
                        WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                        {
                            AllUserEntry = UserEntry,
                            InputScope = InputScope,
                            TextBoxName = TextBoxName,
                            isKeyboardOpen = true,
                            isDeleteLetters = false,
                            isDeleteLastLetter = true,
                            EntryLength = UserEntry.Length,
                            CurrentIndex = CurrentIndexOfCaret - 1,
                            NextIndex = UserEntry.Length <= 0 ? CurrentIndexOfCaret - 1 : CurrentIndexOfCaret != CurrentEntryLength ? CurrentIndexOfCaret : CurrentIndexOfCaret = CurrentIndexOfCaret - 1
                        });
                    }
                    else if (!isEmptyTextboxAsDefault && CurrentIndexOfCaret == 1 && CurrentEntryLength == 1)
                    {
                        // Reached for scopes other than Default, EmailSmtpAddress and Password. When the
                        // single character goes, CurrentIndex is 0 but NextIndex stays at 1.
                        WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                        {
                            AllUserEntry = UserEntry,
                            InputScope = InputScope,
                            TextBoxName = TextBoxName,
                            isKeyboardOpen = true,
                            isDeleteLetters = false,
                            isDeleteLastLetter = true,
                            EntryLength = UserEntry.Length,
                            CurrentIndex = CurrentIndexOfCaret - 1,
                            NextIndex = UserEntry.Length <= 0 ? CurrentIndexOfCaret : CurrentIndexOfCaret != CurrentEntryLength ? CurrentIndexOfCaret : CurrentIndexOfCaret = CurrentIndexOfCaret - 1
                        });
                    }
                    else
                    {
                        //Transform phone number in format
                        if (InputScope == "TelephoneNumber")
                        {
                            //the case when the digit after the sign "-" is deleted, the sign "-" is removed as well
                            if (UserEntry.Length == 9)
                            {
                                // Example: "(123)456-7" with caret 10 loses its last digit and
                                // becomes "(123)456-". The digits "123456" are reformatted to
                                // "(123)456" and the caret drops by 2 to 8. Since 8 no longer
                                // equals the old length 10, NextIndex stays 8.
                                UserEntry = Regex.Replace(UserEntry, "[^\\d]", "");
                                var formattedNumber = new StringBuilder(UserEntry);
                                formattedNumber.Insert(3, ')');
                                formattedNumber.Insert(0, '(');
                                UserEntry = formattedNumber.ToString();

                                if (UserEntry.Length == 8)
                                {
                                    CurrentIndexOfCaret -= 2;
                                }
                            }
                            //the case when the digit after the bracket ")" is deleted, the brackets are removed as well
                            else if (UserEntry.Length == 5)
                            {
                                // Example: "(123)4" with caret 6 becomes "(123)" and then "123".
                                // The caret drops by 3 to 3, which NextIndex keeps because it
                                // differs from the old length 6.
                                UserEntry = Regex.Replace(UserEntry, "[^\\d]", "");

                                if (UserEntry.Length == 3)
                                {
                                    CurrentIndexOfCaret -= 3;
                                }
                            }
                        }

                        //for Password Entry
                        if (InputScope == "Password")
                        {
                            for (int i = 0; i < UserEntry.Length; i++)
                            {
                                HideEntryForPasswords += "*";
                            }
                        }

                        // Object initializers run in written order, so CurrentIndex carries the
                        // caret from before the decrement inside NextIndex. When a telephone
                        // correction above has already moved the caret away from
                        // CurrentEntryLength, NextIndex keeps it as it is.
                        WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                        {
                            AllUserEntry = UserEntry,
                            InputScope = InputScope,
                            TextBoxName = TextBoxName,
                            isKeyboardOpen = true,
                            isDeleteLetters = false,
                            isDeleteLastLetter = true,
                            HideEntryForPasswords = HideEntryForPasswords,
                            EntryLength = UserEntry.Length,
                            CurrentIndex = CurrentIndexOfCaret,
                            NextIndex = UserEntry.Length <= 0 ? CurrentIndexOfCaret : CurrentIndexOfCaret != CurrentEntryLength ? CurrentIndexOfCaret : CurrentIndexOfCaret = CurrentIndexOfCaret - 1
                        });
                    }
                }
                else
                {
                    // Deleting inside the text always moves the caret one place left, and does no
                    // telephone reformatting.
                    UserEntry = UserEntry.Remove(CurrentIndexOfCaret - 1, 1);

                    //for Password Entry
                    if (InputScope == "Password")
                    {
                        HideEntryForPasswords = string.Empty;

                        for (int i = 0; i < UserEntry.Length; i++)
                        {
                            HideEntryForPasswords += "*";
                        }
                    }

                    WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                    {
                        AllUserEntry = UserEntry,
                        InputScope = InputScope,
                        TextBoxName = TextBoxName,
                        isKeyboardOpen = true,
                        isDeleteLetters = false,
                        isDeleteLastLetter = true,
                        HideEntryForPasswords = HideEntryForPasswords,
                        EntryLength = UserEntry.Length,
                        CurrentIndex = CurrentIndexOfCaret,
                        NextIndex = CurrentIndexOfCaret = CurrentIndexOfCaret - 1
                    });
                }

                // Once the '@' is gone the suggestion bar closes and letter presses stop refining
                // it.
                if (!UserEntry.Contains("@"))
                {
                    FillingEmailAdressVisibility = Visibility.Hidden;
                    isSuggestEmailOn = false;
                }
                EmailExtension();
            }
        }

        /// <summary>
        /// Move to right
        /// </summary>
        private void isMoveRight()
        {
            // The caret never passes the end of the entry; at the end, NextIndex repeats the
            // current index.
            WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
            {
                AllUserEntry = UserEntry,
                InputScope = InputScope,
                TextBoxName = TextBoxName,
                isKeyboardOpen = true,
                isDeleteLetters = false,
                isMoveRight = true,
                EntryLength = UserEntry.Length,
                CurrentIndex = CurrentIndexOfCaret,
                NextIndex = CurrentIndexOfCaret >= UserEntry.Length ? CurrentIndexOfCaret : CurrentIndexOfCaret = CurrentIndexOfCaret + 1,
            });
        }

        /// <summary>
        /// Move to Left
        /// </summary>
        private void isMoveLeft()
        {
            // The caret never goes below 0, and stays where it is on an empty entry.
            WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
            {
                AllUserEntry = UserEntry,
                InputScope = InputScope,
                TextBoxName = TextBoxName,
                isKeyboardOpen = true,
                isDeleteLetters = false,
                isMoveLeft = true,
                EntryLength = UserEntry.Length,
                CurrentIndex = CurrentIndexOfCaret,
                NextIndex = CurrentIndexOfCaret == 0 || UserEntry.Length == 0 ? CurrentIndexOfCaret : CurrentIndexOfCaret = CurrentIndexOfCaret - 1,
            });
        }

        /// <summary>
        /// symbol button clicked 
        /// </summary>
        /// <param name="symbol"></param>
        private void SymbolButtonClicked(string symbol)
        {
            HideEntryForPasswords = string.Empty;

            if(CurrentIndexOfCaret >= 0 && CurrentIndexOfCaret != UserEntry.Length)
            {
                UserEntry = UserEntry.Insert(CurrentIndexOfCaret, symbol);
            }
            else
            {
                UserEntry += symbol;
            }

            if (InputScope == "Password")
            {
                for (int i = 0; i < UserEntry.Length; i++)
                {
                    HideEntryForPasswords += "*";
                }
            }

            WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
            {
                AllUserEntry = UserEntry,
                InputScope = InputScope,
                TextBoxName = TextBoxName,
                isKeyboardOpen = true,
                isDeleteLetters = false,
                HideEntryForPasswords = HideEntryForPasswords,
                LetterEntry = symbol,
                isMoveLeft = false,
                isMoveRight = false,
                isDeleteLastLetter = false,
                EntryLength = UserEntry.Length,
                CurrentIndex = CurrentIndexOfCaret,
                NextIndex = CurrentIndexOfCaret + 1
            });
            // '@' opens the suggestion bar with the gmail description preselected and turns
            // refinement on.
            if (symbol == "@")
            {
                FillingEmailAdressVisibility = Visibility.Visible;
                EmailAddressToChoose = EmailAddressTypes.gmail.GetEnumDescription();
                isSuggestEmailOn = true;
            }
        }

        /// <summary>
        /// letter button clicked and add letter to main user entry, check and suggest email address
        /// </summary>
        /// <param name="letter"></param>
        private void LetterButtonClicked(string letter)
        {
            HideEntryForPasswords = string.Empty;

            //checking the suggested name of email address
            if (isSuggestedEmailClicked)
            {
                // Rebuilds the fragment after the '@' from the current entry, so the removal below
                // uses its present length.
                EmailExtension();
                isSuggestedEmailClicked = false;
                // The suggestion replaces the argument, so what is inserted is always the current
                // EmailAddressToChoose, not the command parameter.
                letter = EmailAddressToChoose;
                // Removes the partly typed domain after the '@' before the full suggestion goes
                // in. Example: "user@gm" with fragment "gm" gives Remove(5, 2) = "user@". The
                // message tells the field to delete 2 letters, and the caret lands on 5, the end.
                UserEntry = UserEntry.Remove(UserEntry.Length - CheckEmailUserEnter.Length, CheckEmailUserEnter.Length);

                WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
                {
                    AllUserEntry = UserEntry,
                    InputScope = InputScope,
                    TextBoxName = TextBoxName,
                    isKeyboardOpen = true,
                    isDeleteLetters = true,
                    EntryLength = UserEntry.Length,
                    CurrentIndex = UserEntry.Length,
                    CountOfDeletingLetters = CheckEmailUserEnter.Length,
                    NextIndex = CurrentIndexOfCaret = UserEntry.Length
                });
            }

            // After a suggestion click, the echo has already moved the caret to where the
            // fragment started, so the suggestion goes in there. A negative caret
            // appends.
            if (CurrentIndexOfCaret >= 0 && CurrentIndexOfCaret != UserEntry.Length)
            {
                UserEntry = UserEntry.Insert(CurrentIndexOfCaret, letter);
            }
            else
            {
                UserEntry += letter;
            }

            if (InputScope == "Password")
            {
                for (int i = 0; i < UserEntry.Length; i++)
                {
                    HideEntryForPasswords += "*";
                }
            }

            EmailExtension();

            // Only single-key presses refine the suggestion; inserting a whole domain skips this.
            // When several descriptions start with the fragment, the last one in enum order wins.
            // When none does, the previous suggestion stays.
            if (isSuggestEmailOn && letter.Length == 1)
            {
                foreach (var item in (EmailAddressTypes[])Enum.GetValues(typeof(EmailAddressTypes)))
                {
                    // The length check comes first so Substring never throws when the fragment is
                    // longer than a description.
                    if (item.GetEnumDescription().Length >= CheckEmailUserEnter.Length && item.GetEnumDescription().Substring(0, CheckEmailUserEnter.Length) == CheckEmailUserEnter)
                    {
                        EmailAddressToChoose = item.GetEnumDescription();
                    }
                }
            }

            // NextIndex adds letter.Length, so an inserted domain moves the caret past all of it.
            WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
            {
                AllUserEntry = UserEntry,
                InputScope = InputScope,
                TextBoxName = TextBoxName,
                isKeyboardOpen = true,
                isDeleteLetters = false,
                LetterEntry = letter,
                isMoveLeft = false,
                isMoveRight = false,
                HideEntryForPasswords = HideEntryForPasswords,
                isDeleteLastLetter = false,
                EntryLength = UserEntry.Length,
                CurrentIndex = CurrentIndexOfCaret,
                NextIndex = CurrentIndexOfCaret + letter.Length
            });
        }

        /// <summary>
        /// email address name, select after apersand
        /// </summary>
        private void EmailExtension()
        {
            if (UserEntry.Contains("@"))
            {
                // IndexOf returns the first '@', so "a@b@c" gives the fragment "b@c". When the
                // entry holds no '@', the fragment keeps its previous value.
                var EmailLastIndexOfAt = UserEntry.IndexOf("@");
                CheckEmailUserEnter = UserEntry.Substring(EmailLastIndexOfAt + 1);
            }
        }

        /// <summary>
        /// open or hide symbol keyboard
        /// </summary>
        private void OpenSymbolsKeyboard()
        {
            // Toggles the symbol panel. Opening it hides the digit row, just as
            // OpenDefaultNumberKeyboard hides the symbols.
            if (SymbolKeyboardVisibility == Visibility.Visible)
            {
                SymbolKeyboardVisibility = Visibility.Hidden;
            }
            else
            {
                NumberForABCKeyboardVisibility = Visibility.Hidden;
                SymbolKeyboardVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// open number keyboard
        /// </summary>
        public void OpenNumberKeyboard()
        {
            // The number layout hides the letters together with both panels that sit on them.
            DefaultKeyboardVisibility = Visibility.Hidden;
            NumberKeyboardVisibility = Visibility.Visible;
            SymbolKeyboardVisibility = Visibility.Hidden;
            NumberForABCKeyboardVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// open ABC keyboard
        /// </summary>
        /// <param name="InputScope"></param>
        public void OpenABC(string InputScope)
        {
            DefaultKeyboardVisibility = Visibility.Visible;
            NumberKeyboardVisibility = Visibility.Hidden;

            // Password always shows the digit row above the letters.
            if (InputScope == "Password")
            {
                NumberForABCKeyboardVisibility = Visibility.Visible;
            }

            // The digit row and the symbol panel never stay visible together. The digit row wins
            // when both were visible; otherwise each keeps its earlier state.
            if (NumberForABCKeyboardVisibility == Visibility.Visible)
            {
                NumberForABCKeyboardVisibility = Visibility.Visible;
                SymbolKeyboardVisibility = Visibility.Hidden;
            }
            else
            {
                NumberForABCKeyboardVisibility = Visibility.Hidden;
            }

            if (SymbolKeyboardVisibility == Visibility.Visible)
            {
                SymbolKeyboardVisibility = Visibility.Visible;
                NumberForABCKeyboardVisibility = Visibility.Hidden;
            }
            else
            {
                SymbolKeyboardVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// open or hide number keyboard on the ABC keyboard
        /// </summary>
        public void OpenDefaultNumberKeyboard()
        {
            if (NumberForABCKeyboardVisibility == Visibility.Visible)
            {
                NumberForABCKeyboardVisibility = Visibility.Hidden;
            }
            else
            {
                NumberForABCKeyboardVisibility = Visibility.Visible;
                SymbolKeyboardVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// keyboard close, message sent to other view model
        /// </summary>
        private void Return()
        {
            // Closing sends empty text and scope with isKeyboardOpen false. While this instance is
            // still registered, the echo sets InputScope to empty, so the layout falls back to
            // numbers.
            WeakReferenceMessenger.Default.Send(new KeyboardWindowMessage()
            {
                AllUserEntry = string.Empty,
                LetterEntry = string.Empty,
                isDeleteLastLetter = false,
                isDeleteLetters = false,
                isMoveLeft = false,
                isMoveRight = false,
                isKeyboardOpen = false,
                CurrentIndex = 0,
                NextIndex = 0,
                CountOfDeletingLetters = 0,
                EntryLength = 0,
                InputScope = string.Empty,
                TextBoxName = string.Empty,

            });
        }
    }
}
