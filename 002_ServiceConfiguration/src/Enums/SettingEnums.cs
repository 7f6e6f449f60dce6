/*
 * Enums for the choice-type settings. Most begin with a zero member meaning none, off or default,
 * which is also default(TEnum), the fallback that GetValue<TEnum> declares, so an enum setting
 * given no default lands on that choice.
 */
namespace Service.Configuration.Enums;

// Values of the enum settings, stored by name. Names that the admin screens and the services
// spell differently for one choice are aliases of one value, so either name selects it.

public enum themeTypes
{
    DEFAULT = 0,
    Default = DEFAULT,
    /// <summary>
    /// Members after an alias count on from the alias's value, so GIVING_MACHINE is 1 and Classic
    /// is 2, and the numbering stays unbroken.
    /// </summary>
    GIVING_MACHINE,
    GivingMachine = GIVING_MACHINE,
    Classic,
    Intox3,
    LANLETOR,
    LanveVoGreenWhite,
    Navy,
    Orion,
    Purple,
    Round,
    Sentinel,
    Snack,
    Standard,
    blue,
    freshCoolers,
    primaryCanopy,
}

public enum creditHandlerClientTypes
{
    None = 0,
    none = None,
    DEMO,
    SWIPE,
    ELBENEX,
    HEARTLAND,
    HeartlandHPS = HEARTLAND,
    CASTLES_PAY,
    Lynk_OpenEdgeHPS = CASTLES_PAY,
    ONECARD,
    NAYAX,
    VECASHCARD,
    VeCashCardAPI = VECASHCARD,
    ADARIA,
    MOREHEARTLAND,
    OPERAHEARTLAND,
    OperaOHIP = OPERAHEARTLAND,
    VOLANTEHEARTLAND,
    Both,
    GlobalConnect,
    IPP320,
    VeMobilityAPI,
}

public enum barcodeScannerTypes
{
    UNKNOWN = 0,
    None = UNKNOWN,
    none = UNKNOWN,
    NEWLAND_FM430,
    MOTOROLA,
    JADAK,
}

public enum magneticStripeReaderTypes
{
    DISABLED = 0,
    None = DISABLED,
    none = DISABLED,
    INGENICO_UC285,
}

public enum fingerprintScannerTypes
{
    None = 0,
    none = None,
    DigitalPersona_4500,
}

public enum sensorBoardTypes
{
    None = 0,
    none = None,
    VE1015234,
}

public enum printerTypes
{
    None = 0,
    none = None,
}

public enum nayaxTerminalTypes
{
    None = 0,
    none = None,
}

public enum castlesTerminalTypes
{
    None = 0,
    none = None,
    UPT1000,
}

public enum billValidatorTypes
{
    None = 0,
    none = None,
}

public enum tieredPricingTypes
{
    DISABLED = 0,
    None = DISABLED,
    none = DISABLED,
    /// <summary>
    /// TIERED_FEE is 1 and TIERED_DISCOUNT is 2, and CASH_ONLY and CASHLESS_ONLY parse to those
    /// same values. When a shared value is written back by name, ToString may give any one of its
    /// names.
    /// </summary>
    TIERED_FEE,
    Tiered = TIERED_FEE,
    TIERED_DISCOUNT,
    Flat = TIERED_DISCOUNT,
    CASH_ONLY = TIERED_DISCOUNT,
    CASHLESS_ONLY = TIERED_FEE,
}

public enum tieredPricingFeeTypes
{
    PER_TIER = 0,
    FIXED = PER_TIER,
    Value = PER_TIER,
    PERCENTAL,
    PERCENT = PERCENTAL,
    Percentage = PERCENTAL,
}

public enum defaultLanguages
{
    ENGLISH = 0,
    English = ENGLISH,
    Default = ENGLISH,
    FRENCH,
    SPANISH,
}

public enum elbenexApiTypes
{
    /// <summary>
    /// Production is 0, so the declared default(TEnum) fallback selects production for this
    /// setting.
    /// </summary>
    Production = 0,
    Sandbox,
}

public enum heartlandApiTypes
{
    Production = 0,
    Testing,
}

public enum usConnectApiTypes
{
    Production = 0,
    Testing,
    CA_Production,
    CA_Testing,
}
