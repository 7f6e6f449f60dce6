/*
 * Carries the figures produced by GetShoppingCartTotal, which does not set TaxRate or
 * MultipleTaxRates.
 */
namespace Service.ShoppingCart
{
    public class ShoppingCartTotal
    {
        public int TotalItems { get; set; }
        public decimal SubTotal { get; set; }
        public decimal TotalProducts { get; set; }
        public decimal TotalDiscounts { get; set; }
        public decimal TotalDeposits { get; set; }
        public decimal TotalFees { get; set; }
        public decimal TotalTaxes { get; set; }
        public decimal TaxRate { get; set; }
        public bool MultipleTaxRates { get; set; }
        /// <summary>
        /// TieredFee and TieredFeeTaxes are also folded into TotalFees, TotalTaxes and Total,
        /// whereas TieredDiscount is not.
        /// </summary>
        public decimal TieredFee { get; set; }
        public decimal TieredFeeTaxes { get; set; }
        public decimal TieredDiscount { get; set; }
        public decimal Total { get; set; }
    }
}
