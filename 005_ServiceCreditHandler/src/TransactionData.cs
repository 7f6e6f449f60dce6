/*
 * Holds the in-memory state of one credit-handler transaction and the stored-value account data
 * tied to it. TransactionData raises PropertyChanged only when Status changes. Every other member
 * is a plain property or field with no notification, so listeners only ever hear about status
 * moves. A reload transaction points to its linked transaction both by numeric id and by object
 * reference, and AccountInfo is attached as StoredValueInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Service.Device;
using DataModel;

namespace Service.CreditHandler
{
    public class TransactionData : INotifyPropertyChanged
    {
        private CreditHandlerTransactionStatus _status;

        public int Id;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Callers that omit the argument get the calling member's name through CallerMemberName.
        /// The null-conditional invoke makes this do nothing when no handler is subscribed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public CreditHandlerTransactionStatus Status
        {
            get { return _status; }
            set
            {
                // The equality check stops a repeated assignment of the same status from raising
                // PropertyChanged. The name is passed explicitly, so the CallerMemberName default
                // is not used here.
                if (value != _status)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        public bool Offline { get; set; }
        public bool InsufficientFunds { get; set; }
        public bool IsNotRegistered { get; set; }

        /// <summary>
        /// Each instance starts with an empty, non-null CardSwipes list and the local creation
        /// time, so swipes can be enumerated without a null check unless the list is later
        /// replaced.
        /// </summary>
        public TransactionData()
        {
            CardSwipes = new List<CardData>();
            TransactionDate = DateTime.Now;
            Offline = false;
        }

        public string TransactionId { get; set; }
        public string AuthorizationCode { get; set; }
        public string TransactionId2 { get; set; }
        public DateTime TransactionDate { get; set; }
        public TransactionType TransactionType { get; set; }   
        public TransactionMethod TransactionMethod { get; set; }
        public List<CardData> CardSwipes { get; set; }
        public string Barcode { get; set; }
        public string BadgeNum { get; set; }
        public string Token { get; set; }
        public string TokenIdentity { get; set; }
        public string Message { get; set; }
        public decimal ReloadAmount { get; set; }
        public int ReloadTransactionId { get; set; }
        /// <summary>
        /// LoadFromData restores only ReloadTransactionId, so on a transaction rebuilt from the
        /// database this reference stays null until something assigns it.
        /// </summary>
        public TransactionData ReloadTransaction { get; set; }
        public Sale Sale { get; set; }
        
        public string TransactionRequest { get; set; }
        public string TransactionResult { get; set; }
        public AccountInfo StoredValueInfo { get; set; }

        public string PromoCode { get; set; }
        public int NumberOfAttempts { get; set; }
        public DateTime LastAttempt { get; set; }
        public CardRegistration CardRegistration { get; set; }

    }

    public class AccountInfo
    {
        /// <summary>
        /// Creating the dictionary here means a new AccountInfo always starts with an empty,
        /// non-null Attributes.
        /// </summary>
        public AccountInfo()
        {
            Attributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Unique Identity of the AccountHolder
        /// </summary>
        public string AccountHolderId { get; set; }

        /// <summary>
        /// Unique Identity of the Account. Used for looking up transactions
        /// </summary>
        public string AccountId { get; set; }

        public string Barcode { get; set; }
        
        public StoredValueTransactionType StoredValueTransactionType { get; set; }

        public decimal Balance { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PhoneNumber { get; set; }

        public string PinNumber { get; set; }

        public string SearchEntry { get; set; }

        public bool isEmailChecked { get; set; }

        public bool isSMSChecked { get; set; }

        /// <summary>
        /// Stores information that is specific to the plugin
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

    }
}
