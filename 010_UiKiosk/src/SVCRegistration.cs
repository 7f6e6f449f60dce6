/*
 * Holds a card registration form as bindable properties, each paired with a brush: gray marks
 * placeholder text, black accepted input and red input that failed a check. The constructor fills
 * every field with its placeholder. The view then calls ClearField when a field is entered and
 * Validate with a property name when it is left. Validate counts the failures for that one field
 * and recolors it, refilling empty fields with their placeholder. At the end of every call it
 * rebuilds FullName from the two name fields, so callers treat a return of 0 as a passed field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using Service.Language;
using System.ComponentModel;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace Ui.Kiosk
{
    public class SVCRegistration : ObservableObject
    {
        public string PasswordTextDefault { get; private set; }
        public bool EmailIsAccountName { get; private set; }

        /// <summary>
        /// Both attributes are created once and reused by the AccountName branch of Validate to
        /// decide whether the entry is a phone number or an email address.
        /// </summary>
        private PhoneAttribute phoneAttrib;
        private EmailAddressAttribute emailAttrib;
        /// <summary>
        /// Gray marks placeholder text, Black accepted or in-progress input, Red a field that
        /// failed Validate.
        /// </summary>
        private Brush Black = Brushes.Black;
        private Brush Red = Brushes.Red;
        private Brush Gray = Brushes.Gray;

        /// <summary>
        /// Placeholder texts; Validate counts a field that still equals its placeholder as empty,
        /// exactly as if it held nothing.
        /// </summary>
        private string CARDNUMBER_DEFAULT = "0000 0000 0000 0000 000";
        private string CARDNUMBER_DEFAULT_AUTO = "0000 0000 0000";
        private string SECURITYCODE_DEFAULT = "CODE";
        private string FIRSTNAME_DEFAULT = "FIRST NAME";
        private string LASTNAME_DEFAULT = "LAST NAME";
        private string ACCOUNTNAME_DEFAULT = "MOBILE PHONE NUMBER OR EMAIL ADDRESS";
        private string PASSWORD_DEFAULT = "PASSWORD";

        private string QABypass = String.Empty;

        private Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Supplies the localized MOBILE_LABEL and EMAIL_LABEL texts that Validate puts into
        /// AccountNamePrefix.
        /// </summary>
        private ILanguageService kioskLanguage;

        public SVCRegistration(ILanguageService kioskLanguage)
        {
            this.kioskLanguage = kioskLanguage;
            this.QABypass = String.Empty;

            phoneAttrib = new PhoneAttribute();
            emailAttrib = new EmailAddressAttribute();

            this.EmailIsAccountName = false;

            this.CardNumberFull = CARDNUMBER_DEFAULT;
            this.CardNumberAuto = CARDNUMBER_DEFAULT_AUTO;
            this.CardNumberTextColor = Gray;

            this.CardSecurityCode = SECURITYCODE_DEFAULT;
            this.CSVColor = Gray;

            this.FirstName = FIRSTNAME_DEFAULT;
            this.FirstNameColor = Gray;                     // Default grey, when clicked in set to black.

            this.LastName = LASTNAME_DEFAULT;
            this.LastNameColor = Gray;

            this.AccountName = ACCOUNTNAME_DEFAULT;
            this.AccountNameColor = Gray;

            // The password placeholder goes into PasswordTextDefault rather than Password, so
            // Password itself starts unset.
            this.PasswordTextDefault = PASSWORD_DEFAULT;
            this.PasswordColor = Gray;

        }
        #region Personalization
        private string _cardNumberFull;
        /// <summary>
        /// Stores whatever is typed, spaces included; only Validate checks the content.
        /// </summary>
        public string CardNumberFull
        {
            get { return _cardNumberFull; }
            set
            {
                _cardNumberFull = value;
                OnPropertyChanged(nameof(CardNumberFull));
            }
        }
        private string _cardNumberAuto;
        /// <summary>
        /// Shorter card-number form with its own placeholder; it shares CardNumberTextColor with
        /// CardNumberFull, so validating either one recolors both.
        /// </summary>
        public string CardNumberAuto
        {
            get { return _cardNumberAuto; }
            set
            {
                _cardNumberAuto = value;
                OnPropertyChanged(nameof(CardNumberAuto));
            }
        }

        private string _cardSecurityCode;
        public string CardSecurityCode
        {
            get { return _cardSecurityCode; }
            set
            {
                // Keeps only the digits, so "12-34" is stored as "1234" in black, while null or
                // text with no digits falls back to the CODE placeholder in gray. The stored value
                // is therefore always all digits or the placeholder.
                string reg = new string(value?.Where(char.IsDigit).ToArray());
                _cardSecurityCode = String.IsNullOrEmpty(reg) ? SECURITYCODE_DEFAULT : reg;
                CSVColor = String.IsNullOrEmpty(reg) ? Gray : Black;
                OnPropertyChanged(nameof(CardSecurityCode));
            }
        }

        private string _accountName;
        public string AccountName
        {
            get { return _accountName; }
            set
            {
                _accountName = value;
                OnPropertyChanged(nameof(AccountName));
            }
        }

        private string _accountNamePrefix;
        /// <summary>
        /// Set by Validate to the localized mobile or email label once AccountName is recognized,
        /// and left unchanged when it is not.
        /// </summary>
        public string AccountNamePrefix
        {
            get { return _accountNamePrefix; }
            set
            {
                _accountNamePrefix = value;
                OnPropertyChanged(nameof(AccountNamePrefix));
            }
        }
        #endregion

        #region Personal Identification

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                OnPropertyChanged(nameof(FirstName));
            }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                OnPropertyChanged(nameof(LastName));
            }
        }

        private string _fullName;
        /// <summary>
        /// Rebuilt at the end of every Validate call, whichever field was validated.
        /// </summary>
        public string FullName
        {
            get { return _fullName; }
            set
            {
                _fullName = value;
                OnPropertyChanged(nameof(FullName));
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }
        #endregion Personal Identification

        /// <summary>
        /// Shared by both card-number fields, so it shows the result of whichever of them was
        /// validated last.
        /// </summary>
        private Brush _cardNumberTextColor;
        public Brush CardNumberTextColor
        {
            get { return _cardNumberTextColor; }
            set
            {
                _cardNumberTextColor = value;
                OnPropertyChanged(nameof(CardNumberTextColor));
            }
        }

        private Brush _csvColor;
        public Brush CSVColor
        {
            get { return _csvColor; }
            set
            {
                _csvColor = value;
                OnPropertyChanged(nameof(CSVColor));
            }
        }

        private Brush _firstNameColor;
        public Brush FirstNameColor
        {
            get { return _firstNameColor; }
            set
            {
                _firstNameColor = value;
                OnPropertyChanged(nameof(FirstNameColor));
            }
        }

        private Brush _lastNameColor;
        public Brush LastNameColor
        {
            get { return _lastNameColor; }
            set
            {
                _lastNameColor = value;
                OnPropertyChanged(nameof(LastNameColor));
            }
        }

        private Brush _accountNameColor;
        public Brush AccountNameColor
        {
            get { return _accountNameColor; }
            set
            {
                _accountNameColor = value;
                OnPropertyChanged(nameof(AccountNameColor));
            }
        }

        private Brush _passwordColor;
        public Brush PasswordColor
        {
            get { return _passwordColor; }
            set
            {
                _passwordColor = value;
                OnPropertyChanged(nameof(PasswordColor));
            }
        }

        /// <summary>
        /// Called when a field is entered. LastName and AccountName are emptied and turned black.
        /// FirstName is only turned black, so its text stays until the user edits it. Any other
        /// name does nothing.
        /// </summary>
        public void ClearField(string value)
        {
            switch(value)
            {
                case nameof(FirstName):
                    FirstNameColor = Black;
                    break;
                case nameof(LastName):
                    LastName = String.Empty;
                    LastNameColor = Black;
                    break;
                case nameof(AccountName):
                    AccountName = String.Empty;
                    AccountNameColor = Black;
                    break;
            }
        }

        /// <summary>
        /// return count of empty values
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Count of 0, correct entry.</returns>
        public int Validate(string value)
        {
            // Counts the failed checks for the named field. Most branches add at most 1, but
            // Password can add up to 3, so callers should test for 0 rather than 1.
            int emptySum = 0;
            try
            {
                // The argument must be a property name, or the literal "CSV" for the security
                // code; any other string matches no case and returns 0 with only FullName rebuilt.
                switch (value)
                {
                    case nameof(CardNumberFull):
                        // An empty card number is put back to the placeholder and marked red, so
                        // the field never shows blank after a failed check.
                        if (String.IsNullOrEmpty(this.CardNumberFull))
                        {
                            this.CardNumberFull = CARDNUMBER_DEFAULT;
                            this.CardNumberTextColor = Red;
                            emptySum++;
                        }
                        else if (this.CardNumberFull == CARDNUMBER_DEFAULT)
                        {
                            CardNumberTextColor = Red;
                            emptySum++;
                        }
                        else
                        {
                            Regex regexCardNumberFullIsDigit = new Regex("\\d", RegexOptions.IgnoreCase);
                            // Accepted only when at least one digit appears anywhere and the text
                            // is 12 characters or longer, spaces counted: "1234 5678 9012" (14)
                            // passes, while "1234 5678" (9) fails.
                            if (!regexCardNumberFullIsDigit.Match(CardNumberFull).Success)
                            {
                                CardNumberTextColor = Red;
                                emptySum++;
                            }
                            else if (this.CardNumberFull.Length >= 12)
                            {
                                CardNumberTextColor = Black;
                            }
                            else
                            {
                                CardNumberTextColor = Red;
                                emptySum++;
                            }
                        }
                        break;
                    case nameof(CardNumberAuto):
                        // Same checks as CardNumberFull, against the shorter placeholder and with
                        // the same 12-character minimum.
                        if (String.IsNullOrEmpty(this.CardNumberAuto))
                        {
                            this.CardNumberAuto = CARDNUMBER_DEFAULT_AUTO;
                            this.CardNumberTextColor = Red;
                            emptySum++;
                        }
                        else if (this.CardNumberAuto == CARDNUMBER_DEFAULT_AUTO)
                        {
                            CardNumberTextColor = Red;
                            emptySum++;
                        }
                        else
                        {
                            Regex regexCardNumberIsDigit = new Regex("\\d", RegexOptions.IgnoreCase);
                            if (!regexCardNumberIsDigit.Match(CardNumberAuto).Success)
                            {
                                CardNumberTextColor = Red;
                                emptySum++;
                            }
                            else if (this.CardNumberAuto.Length >= 12)
                            {
                                CardNumberTextColor = Black;
                            }
                            else
                            {
                                CardNumberTextColor = Red;
                                emptySum++;
                            }
                        }
                        break;

                    // Matched by the literal "CSV", not by a property name, so callers must pass
                    // exactly that string.
                    case "CSV":
                        if (String.IsNullOrEmpty(CardSecurityCode))
                        {
                            CardSecurityCode = SECURITYCODE_DEFAULT;
                            CSVColor = Red;
                            emptySum++;

                        }
                        else if (CardSecurityCode == SECURITYCODE_DEFAULT)
                        {
                            CSVColor = Red;
                            emptySum++;
                        }
                        else
                        {
                            // Because the setter keeps only digits, this passes exactly four
                            // digits: "1234" passes and "123" fails the length test.
                            Regex reqCSVIsDigit = new Regex("^\\d{4}", RegexOptions.IgnoreCase);
                            if (!reqCSVIsDigit.Match(CardSecurityCode).Success || CardSecurityCode.Length != 4)
                            {
                                CSVColor = Red;
                                emptySum++;
                            }
                            else
                            {
                                CSVColor = Black;
                            }

                        }
                        break;

                    case nameof(FirstName):

                        // An empty first name is refilled with its placeholder and counted,
                        // matching the empty-field handling of the other fields.
                        if (String.IsNullOrEmpty(FirstName))
                        {
                            FirstName = FIRSTNAME_DEFAULT;
                            FirstNameColor = Red;
                            emptySum++;
                        }
                        else if(FirstName == FIRSTNAME_DEFAULT)
                        {
                            FirstNameColor = Red;
                            emptySum++;
                        }
                        else
                        {
                            // \D matches any non-digit, so a name passes if it contains at least
                            // one: "Ann" and "A1" pass, while "123" fails.
                            Regex regexFirstNameIsLetter = new Regex(@"\D", RegexOptions.IgnoreCase);
                            if (!regexFirstNameIsLetter.Match(FirstName).Success)
                            {
                                this.FirstNameColor = Red;
                                emptySum++;
                            }
                            else
                            {
                                FirstNameColor = Black;
                            }
                        }

                        break;
                    case nameof(LastName):

                        if (String.IsNullOrEmpty(LastName))
                        {
                            LastName = LASTNAME_DEFAULT;
                            LastNameColor = Red;
                            emptySum++;
                        }
                        else if(LastName == LASTNAME_DEFAULT)
                        {
                            LastNameColor = Red;
                            emptySum++;
                        }
                        else
                        {
                            Regex regexLastNameIsLetter = new Regex(@"\D", RegexOptions.IgnoreCase);      // \ D = non-digits
                            if (!regexLastNameIsLetter.Match(LastName).Success)
                            {
                                LastNameColor = Red;
                                emptySum++;
                            }
                            else
                            {
                                LastNameColor = Black;
                            }
                        }

                        break;
                    case nameof(AccountName):

                        // Empty or placeholder account names fail before any format check.
                        if (String.IsNullOrEmpty(AccountName))
                        {
                            AccountName = ACCOUNTNAME_DEFAULT;
                            AccountNameColor = Red;
                            emptySum++;
                        }
                        else if(AccountName == ACCOUNTNAME_DEFAULT)
                        {
                            AccountNameColor = Red;
                            emptySum++;
                        }
                        else
                        {
                            // Phone is tried first and also needs at least 10 characters;
                            // "5551234567" becomes a phone entry with the mobile label. Only text
                            // that fails this is tried as an email address, which sets
                            // EmailIsAccountName so the caller can tell the two kinds apart.
                            if (phoneAttrib.IsValid(AccountName) && AccountName.Length >= 10)
                            {
                                AccountNameColor = Black;
                                EmailIsAccountName = false;
                                AccountNamePrefix = kioskLanguage.GetValue("MOBILE_LABEL");
                            }
                            else if (emailAttrib.IsValid(AccountName))
                            {
                                AccountNameColor = Black;
                                EmailIsAccountName = true;
                                AccountNamePrefix = kioskLanguage.GetValue("EMAIL_LABEL");
                            }
                            else
                            {
                                AccountNameColor = Red;
                                emptySum++;
                            }
                        }

                        break;
                    case nameof(Password):
                        this.PasswordColor = Gray;  // Password always defaults to gray coloring due to closing of keyboard if red?

                        //Password cannot be empty or the default "PASSWORD"
                        if (String.IsNullOrEmpty(Password))
                        {
                            // The basic checks add independently: an empty string fails both this
                            // check and the length check, giving 2.
                            emptySum++;
                        }

                        if (Password == PASSWORD_DEFAULT)
                        {
                            emptySum++;
                        }

                        //Password must be at least 8 chars
                        if (Password.Length < 8)
                        {
                            // Any password shorter than eight characters is counted here: "pass"
                            // gives 1 and is not checked further.
                            emptySum++;
                        }

                        // Character classes are checked only when every basic check passed, so one
                        // password never adds more than 3 in total.
                        if (emptySum == 0)
                        {
                            //If it doesn't pass all of the other conditions, check for alphanumerics
                            if (Regex.IsMatch(Password, "([A-Z])") &&  Regex.IsMatch(Password, "([a-z])"))
                            {
                                // Needs both an upper and a lower case letter, plus either a digit
                                // or a non-word character (\W). "Passw0rd" and "Password!" pass;
                                // "Password" and "Password_" fail, since underscore counts as a
                                // word character.
                                if (!Regex.IsMatch(Password, @"(\d)") && !Regex.IsMatch(Password, @"(\W)"))
                                    emptySum++;
                            }
                            else
                            {
                                emptySum++;
                            }
                        }

                        // A failed password is wiped and shown red, so the user retypes it in full
                        // instead of editing hidden text.
                        if(emptySum > 0)
                        {
                            this.Password = String.Empty;
                            this.PasswordColor = Red;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; the method still rebuilds FullName below and returns
                // whatever count was reached before the throw.
                if (ex is ArgumentNullException)
                {
                    logger.Error(ex, "The value passed into the validator was null potentially halting the stored value card registration");
                }
                else
                {
                    logger.Error(ex, "An exception was thrown while attempting to validate a new card registration entry");
                }
            }

            // Built from whatever the two name fields hold, placeholders included, so after the
            // constructor this yields "FIRST NAME LAST NAME".
            if (!String.IsNullOrEmpty(FirstName) && !String.IsNullOrEmpty(LastName))
            {
                FullName = FirstName + " " + LastName;
            }
            else
            {
                FullName = String.Empty;
            }

            return emptySum;
        }
    }

    /// <summary>
    /// Each member carries its mail domain in a Description attribute, so the member name and the
    /// domain text can differ.
    /// </summary>
    public enum EmailAddressTypes
    {
        [Description("yahoo.com")] yahoo,
        [Description("gmail.com")] gmail,
        [Description("outlook.com")] outlook,
        [Description("aol.com")] aol,
        [Description("icloud.com")] icloud,
        [Description("protonmail.com")] protonmail,
        [Description("pm.com")] pm,
        [Description("zoho.com")] zoho,
        [Description("yandex.com")] yandex,
        [Description("titan.com")] titan,
        [Description("gmx.com")] gmx,
        [Description("mail.com")] mail,
        [Description("hotmail.com")] hotmail,
        [Description("company-one.example")] quadalix,
        [Description("company-two.example")] ralratra
    }
}
