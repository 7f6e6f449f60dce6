namespace Service.CreditHandler.HeartlandPortico {
    using System.Xml.Serialization;

    // Types the PosGateway proxy files name and no file holds. XmlSerializer maps the whole PosRequest/PosResponse
    // graph at run time, so each choice enum holds every element name of its choice list and each enum a value;
    // the types whose members nothing reads are left without members (unknown elements are skipped on reading).

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway", IncludeInSchema=false)]
    public enum ItemChoiceType1 {
        AddAttachment,
        AltPaymentAuth,
        AltPaymentCapture,
        AltPaymentCreateAuth,
        AltPaymentCreateSession,
        AltPaymentOrder,
        AltPaymentReturn,
        AltPaymentReversal,
        AltPaymentSale,
        AltPaymentSessionInfo,
        AltPaymentVoid,
        Authenticate,
        BNPLCreateOrder,
        BatchClose,
        CancelImpersonation,
        CashReturn,
        CashSale,
        CheckQuery,
        CheckSale,
        CheckVoid,
        ChipCardDecline,
        CreditAccountVerify,
        CreditAddToBatch,
        CreditAdditionalAuth,
        CreditAuth,
        CreditCPCEdit,
        CreditCapture,
        CreditIPQuery,
        CreditIncrementalAuth,
        CreditOfflineAuth,
        CreditOfflineSale,
        CreditReturn,
        CreditReversal,
        CreditSale,
        CreditTxnEdit,
        CreditVoid,
        DebitAddToBatch,
        DebitAddValue,
        DebitAuth,
        DebitBalanceInquiry,
        DebitReturn,
        DebitReversal,
        DebitSale,
        EBTBalanceInquiry,
        EBTCashBackPurchase,
        EBTCashBenefitWithdrawal,
        EBTFSPurchase,
        EBTFSReturn,
        EBTFSReversal,
        EBTVoucherPurchase,
        EndToEndTest,
        FindTransactions,
        GetAttachments,
        GetTransactionStatus,
        GetUserDeviceSettings,
        GetUserSettings,
        GiftCardActivate,
        GiftCardAddValue,
        GiftCardAlias,
        GiftCardBalance,
        GiftCardCurrentDayTotals,
        GiftCardDeactivate,
        GiftCardPreviousDayTotals,
        GiftCardReplace,
        GiftCardReversal,
        GiftCardReward,
        GiftCardSale,
        GiftCardTip,
        GiftCardVoid,
        Impersonate,
        InteracDeviceKeys,
        InvalidateAuthentication,
        ManageSettings,
        ManageTokens,
        ManageUsers,
        OverrideFraudDecline,
        ParameterDownload,
        PrePaidAddValue,
        PrePaidBalanceInquiry,
        RecurringBilling,
        RecurringBillingAuth,
        ReportActivity,
        ReportBatchDetail,
        ReportBatchHistory,
        ReportBatchSummary,
        ReportOpenAuths,
        ReportSearch,
        ReportTxnDetail,
        RewardCashQuery,
        RewardCashRedeem,
        SendFunds,
        SendReceipt,
        TestCredentials,
        TokenUpdaterHistory,
        Tokenize,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        AddAttachment,
        AltPaymentAuth,
        AltPaymentCapture,
        AltPaymentCreateAuth,
        AltPaymentCreateSession,
        AltPaymentOrder,
        AltPaymentReturn,
        AltPaymentReversal,
        AltPaymentSale,
        AltPaymentSessionInfo,
        AltPaymentVoid,
        Authenticate,
        BNPLCreateOrder,
        BatchClose,
        CancelImpersonation,
        CashReturn,
        CashSale,
        CheckQuery,
        CheckSale,
        CheckVoid,
        ChipCardDecline,
        CreditAccountVerify,
        CreditAddToBatch,
        CreditAdditionalAuth,
        CreditAuth,
        CreditCPCEdit,
        CreditCapture,
        CreditIPQuery,
        CreditIncrementalAuth,
        CreditOfflineAuth,
        CreditOfflineSale,
        CreditReturn,
        CreditReversal,
        CreditSale,
        CreditTxnEdit,
        CreditVoid,
        DebitAddToBatch,
        DebitAddValue,
        DebitAuth,
        DebitBalanceInquiry,
        DebitReturn,
        DebitReversal,
        DebitSale,
        EBTBalanceInquiry,
        EBTCashBackPurchase,
        EBTCashBenefitWithdrawal,
        EBTFSPurchase,
        EBTFSReturn,
        EBTFSReversal,
        EBTVoucherPurchase,
        EndToEndTest,
        FindTransactions,
        GetAttachments,
        GetTransactionStatus,
        GetUserDeviceSettings,
        GetUserSettings,
        GiftCardActivate,
        GiftCardAddValue,
        GiftCardAlias,
        GiftCardBalance,
        GiftCardCurrentDayTotals,
        GiftCardDeactivate,
        GiftCardPreviousDayTotals,
        GiftCardReplace,
        GiftCardReversal,
        GiftCardReward,
        GiftCardSale,
        GiftCardTip,
        GiftCardVoid,
        Impersonate,
        InteracDeviceKeys,
        InvalidateAuthentication,
        ManageSettings,
        ManageUsers,
        ParameterDownload,
        PrePaidAddValue,
        PrePaidBalanceInquiry,
        RecurringBilling,
        RecurringBillingAuth,
        ReportActivity,
        ReportBatchDetail,
        ReportBatchHistory,
        ReportBatchSummary,
        ReportOpenAuths,
        ReportSearch,
        ReportTxnDetail,
        RewardCashQuery,
        RewardCashRedeem,
        SendFunds,
        SendReceipt,
        TestCredentials,
        TokenUpdaterHistory,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class AccountInfoType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway/ActivationService")]
    public class ActivationRequestHeader { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway/ActivationService")]
    public class ActivationResponseHeader { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class AdditionalDuplicateDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class AltPaymentDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway/ActivationService")]
    public class ApiKeyActivationRequest { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway/ActivationService")]
    public class ApiKeyActivationResponse { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class AttachmentInfoType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class AttachmentRspDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CardOnFileDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CashDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CheckDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ConsumerInfoType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CorporateDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class CredentialDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum EBTBalanceInquiryType {
        CASH,
        FOODSTAMP,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ExtraChargeDetailAmtInfoDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ExtraChargesDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class FindTransactionsRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum FundingSourceType {
        CREDIT,
        DEBIT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class FundsTransferType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class GiftDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class IPSelectedTermsReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class IPSelectedTermsRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class IPTermsRspDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class LodgingDataEditType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class LodgingDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum MCTransferType {
        Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ManageSettingsReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ManageSettingsRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ManageTokensReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class MultiFulfillmentDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class NameValuePairType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PaymentMethodKeyData { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PermissionType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAddAttachmentReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayAuthReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayAuthRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayCaptureReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayCaptureRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayCreateAuthReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayCreateAuthRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayCreateSessReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayCreateSessRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayOrderReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayOrderRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayReturnReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayReturnRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayReversalReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayReversalRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPaySaleReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPaySaleRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPaySessionInfoReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPaySessionInfoRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayVoidReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAltPayVoidRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosAuthenticateRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosBNPLCreateOrderReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosCashReturnReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosCheckVoidRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetAttachmentReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetAttachmentsRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetTransactionStatusReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetTransactionStatusRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetUserDeviceSettingsReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetUserDeviceSettingsRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetUserSettingsRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardActivateReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardAddValueReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardAliasReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardBalanceReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardDeactivateReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardReplaceReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardReplaceRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardReversalReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardReversalRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardRewardReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardRewardRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardSaleReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardSaleRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardTipReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardTipRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardVoidReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardVoidRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosImpersonateReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosImpersonateRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosInteracDeviceKeysReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosInteracDeviceKeysRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosManageUsersReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosManageUsersRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosOverrideFraudDeclineReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosParameterDownloadReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosParameterDownloadRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosPrePaidAddValueReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosPrePaidBalanceInquiryReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosRecurringBillReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosReportActivityReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosReportActivityRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosReportBatchDetailReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosReportBatchDetailRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosReportBatchHistoryReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosReportBatchSummaryReqType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosRewardCashQueryRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosRewardCashRedeemRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosTokenUpdaterHistoryRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class ProgramType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class RecurringDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class SAFDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public enum SearchCriteriaTypeIssuerResult {
        A,
        D,
        P,
        F,
        FR,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public enum SearchCriteriaTypeServiceName {
        DebitSale,
        DebitReturn,
        CashReturn,
        CashSale,
        CreditOfflineSale,
        CreditOfflineAuth,
        CreditReturn,
        CreditAuth,
        CreditAdditionalAuth,
        CreditSale,
        CheckSale,
        CheckVoid,
        GiftCardActivate,
        GiftCardAddValue,
        GiftCardReplace,
        GiftCardReward,
        GiftCardSale,
        GiftCardTip,
        GiftCardReversal,
        GiftCardVoid,
        EBTFSPurchase,
        EBTFSReturn,
        EBTVoucherPurchase,
        EBTCashBackPurchase,
        EBTCashBenefitWithdrawal,
        OverrideFraudDecline,
        PrePaidAddValue,
        ReCurringBilling,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class Secure3DType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class SecureECommerceType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum SendFundAccountType {
        Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum SendFundIdSubType {
        Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum SendFundSenderIdType {
        Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum SendfundrefNbrType {
        Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class SubMerchantDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class TokenDataRspType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class TokenUpdaterHistoryActionResultType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class TokenizeBlock1Type { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum VisaTransferType {
        Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class WalletDataType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum accountReferenceReqType {
        Y,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum accountTypeType {
        CHECKING,
        SAVINGS,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum amountIndicatorType {
        E,
        F,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum amtTypeType {
        TOTAL_HEALTHCARE_AMT,
        SUBTOTAL_PRESCRIPTION_AMT,
        SUBTOTAL_VISION__OPTICAL_AMT,
        SUBTOTAL_CLINIC_OR_OTHER_AMT,
        SUBTOTAL_DENTAL_AMT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum booleanType {
        N,
        Y,
        [System.Xml.Serialization.XmlEnumAttribute("")] Item,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum checkActionType {
        SALE,
        OVERRIDE,
        RETURN,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum checkTypeType {
        PERSONAL,
        BUSINESS,
        PAYROLL,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum currencyType {
        USD,
        POINTS,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum dataEntryModeType {
        MANUAL,
        SWIPE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum debtRepaymentType {
        Y,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum eCommerceType {
        ECOM,
        MOTO,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum emvChipConditionType {
        CHIP_FAILED_PREV_SUCCESS,
        CHIP_FAILED_PREV_FAILED,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum paymentTypeType {
        OTHER,
        PREPAID,
        GIFTCARD,
        EBT,
        CREDIT,
        DEBIT,
        CHECK,
        CASH,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum resultCodeActionType {
        PROMPT,
        DECLINE,
        ACCEPT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum reversalReasonCodeType {
        TIMEOUT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum taxTypeType {
        NOTUSED,
        SALESTAX,
        TAXEXEMPT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0"), System.SerializableAttribute(), System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public enum tzoneConversionType {
        Merchant,
        UTC,
        Datacenter,
    }
}
