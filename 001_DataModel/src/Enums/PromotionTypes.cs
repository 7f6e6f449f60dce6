namespace DataModel
{
    /// <summary>
    /// Pricing rule of a promotion, as the back office numbers it.
    /// </summary>
    public enum PromotionTypes
    {
        XYoffY = 1,
        XPercentOffY = 2,
        XPercentOffEveryY = 3,
        ComboDiscount = 4,
        OpenDiscount = 5,
        CategoryBasedDiscount = 6,
        Category = CategoryBasedDiscount
    }

    public enum ImageTypes
    {
        Thumbnail = 1,
        NutritionalImage = 2
    }

    public enum AdvertisementTypes
    {
        Image = 1
    }
}
