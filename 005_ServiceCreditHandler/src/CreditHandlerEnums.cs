/*
 * Declares the enums shared across the credit handler and the contracts between the service and
 * its payment client. Several enums give extra names to existing values, so different spellings
 * parse to the same number and compare equal. ICreditHandlerService exposes an
 * ICreditHandlerClient as Client, set through SetCreditHandlerClient, and declares several of the
 * same capability queries. iCreditHandlerSwipe carries card-swipe events.
 */
using DataModel;
using Service.CreditHandler.Commands.GlobalConnectCastles;
using Service.Configuration;
using Service.Device;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using CreditHandler.Commands.Adaria;
using Newtonsoft.Json;
using NLog;

namespace Service.CreditHandler
{
    public enum CardReaderType
    {
        /// <summary>
        /// The values are explicit and not contiguous, so code that casts an int must use exactly
        /// 1, 2 or 17.
        /// </summary>
        CARD_READER_MAGTEK_MAGNESAFE = 1,
        CARD_READER_IDTECH_SECUREMAG = 2,
        CARD_READER_INGENICO_TELIUM = 17
    }

    public enum RegistrationResult
    {
        /// <summary>
        /// TIMEOUT is 0, so default(RegistrationResult) and an unset field read as TIMEOUT, not
        /// SUCCESS.
        /// </summary>
        TIMEOUT = 0,
        SUCCESS = 1,
        ERROR = 2,
    }

    public enum CardRegistrationCommunicationType
    {
        Email = 1,
        Mobile = 2,
        /// <summary>
        /// Phone and Mobile are both 2, so a switch cannot list both as cases.
        /// </summary>
        Phone = Mobile
    }

    public enum StoredValueTransactionType
    {
        // The UI's names follow their value (canonical name first, values in order), so that
        // ToString() still gives the canonical name.
        LOGIN = 1,
        GetInfo = LOGIN,
        PinCreate = LOGIN,
        REGISTER = 2,
        Registration = REGISTER,
        CreateAccount = REGISTER,
        SHOPPING = 3,
        PINRESET = 4,
        RecoverPin = PINRESET,
        PinRecover = PINRESET,
        PinForget = PINRESET,
        UPDATINGINFO = 5,
        Update = UPDATINGINFO,
        UpdateAccount = UPDATINGINFO,
        EXISTINGACCOUNT = 6,
        ExistingAccount = EXISTINGACCOUNT,
        ADDINGEXISTINGACCOUNT = 7,
        AddCardToAccount = ADDINGEXISTINGACCOUNT,
        HouseAccountRegistration = ADDINGEXISTINGACCOUNT,
        /// <summary>
        /// Values from 8 on have a single name each.
        /// </summary>
        NoPinValidation = 8,
        Balance = 9,
        AccountSearch = 10,
        RoomCharge = 11,
        VirtualCardConversion = 12
    }

    public enum ELBENEXTerminalType
    {
        CARDSWIPE_PROXIMITY = 1,
        ECOMMERCE = 2
    };

    public enum ELBENEXReturnCodeType
    {
        /// <summary>
        /// Zero carries three names, so RES_ERROR and INVALIDCARD cannot be told apart from
        /// RES_FAILED at runtime. The same holds for each alias group below.
        /// </summary>
        RES_FAILED = 0,
        RES_ERROR = RES_FAILED,
        INVALIDCARD = RES_FAILED,
        RES_OK = 1,
        OK = RES_OK,
        RES_APPROVED = 2,
        RES_AUTHORIZED = RES_APPROVED,
        SUCCESS = RES_APPROVED,
        RES_DECLINED = 3,
        RES_PARTIALLY_APPROVED = 4,
        RES_OK_NO_UPDATE = 5,
        OK_NO_UPDATE = RES_OK_NO_UPDATE,
        RES_NO_UPDATES = RES_OK_NO_UPDATE,
        RES_OK_UPLOAD_FILE = 6,
        RES_RESTRICTED_DEBIT_CARD_TYPE = 7,
        RES_RESTRICTED_PAYMENT_METHOD = 8,
        RES_CVV_MISMATCH = 9,
        RES_AVS_MISMATCH = 10,
        RES_CVV_AND_AVS_MISMATCH = 11,
        ORIG_TRAN_NOT_FOUND = 12,
        EC2_INVALID_TERMINAL_TEMPLATE_COMBO = 13
    };

    public enum ELBENEXActionCodeType
    {
        FALSE = 0,
        TRUE = 1,
        /// <summary>
        /// UPDATE_TRANSACTION_ID shares 1 with TRUE, so any TRUE code also equals it.
        /// </summary>
        UPDATE_TRANSACTION_ID = TRUE
    }

    public enum CreditHandlerTransactionStatus
    {
        SUBMITTED = 1,
        PROCESSING = 2,
        OPENAUTH = 3,
        CLOSEBATCH = 4,
        SUCCESS = 5,
        FAILURE = 6,
        /// <summary>
        /// Numbers 1 to 8 are the only distinct states; every later name is an alias of one of
        /// them.
        /// </summary>
        Timeout = 7,
        UpdateDBFail = 8,
        // Names the UI and clients use for the same states.
        TransactionStarted = SUBMITTED,
        Success = SUCCESS,
        /// <summary>
        /// Pending, NoResults, Completed and Closed are all 5, the same as SUCCESS, so a Pending
        /// status cannot be distinguished from a successful one.
        /// </summary>
        Pending = SUCCESS,
        NoResults = SUCCESS,
        Completed = SUCCESS,
        Closed = SUCCESS,
        Failure = FAILURE,
        Declined = FAILURE,
        TransactionFailed = FAILURE
    }
    public interface ICreditHandlerService
    {
        event EventHandler<string> ClientFailure;
        event EventHandler<string> TransactionFailure;
        event EventHandler<string> TransactionReversed;
        event EventHandler<string> PendingOfflineTransactions;
        event EventHandler<string> AuthorizationFailure;
        event EventHandler ServiceStarted;
        ICreditHandlerClient Client { get; }
        void SubmitTransaction(TransactionData transaction);
        bool IsBarcodePayment(string barcode);
        bool HasBarcodePayment();
        bool HasPromotionCodes();
        bool HasFingerprint();
        bool HasNFC();
        void GetCardDataType(CardData cardData);
        int GetPendingTransactionsCount();
        string GetStoredValueName();
        void Stop();
        void Start();
        void SetCreditHandlerClient(ICreditHandlerClient client);
        bool ReloadOffline(TransactionData transaction);
        Balance GetOfflineBalance(string credential);
        bool PurchaseOffline(TransactionData transaction);
        bool CanRunOffline(TransactionData transaction);
        string OnAuthorizationFailure(string errorMsg);
        string OnClientFailure(string errorMessage);
        string OnPendingOfflineTransactions(int pendingProcessingCount);
        void ReverseTransaction(string message);
        int SaveToDB(TransactionData transaction);
        void NewAttempt(TransactionData transaction);
        void SaveSalesToDB(TransactionData transaction);
        void SaveReloadToDB(TransactionData transaction);
    }
    /// <summary>
    /// Unlike the service contract, the client also declares HasOfflineCC, DeviceDriven,
    /// HasAccountManagement, and the batch, reversal and sale calls.
    /// </summary>
    public interface ICreditHandlerClient
    {
        void ProcessTransaction(TransactionData transaction);
        void GetCardDataType(CardData cardData);
        void BatchTransactions(List<TransactionData> transactions);
        void CreditReversal(TransactionData transaction);
        void CreditSale(TransactionData transaction);
        bool IsBarcodePayment(string barcode);
        bool HasBarcodePayment();
        bool HasPromotionCodes();
        bool HasFingerprint();
        bool HasNFC();
        bool HasOfflineCC();
        string StoredValueName { get; }
        bool DeviceDriven();
        bool HasAccountManagement();
    }
    public interface iCreditHandlerSwipe
    {
        event EventHandler<CardData> CardSwiped;
        void ClearCardSwipe();
    }
}
