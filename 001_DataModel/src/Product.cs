/*
 * Holds one product's record as plain settable properties: cost and price, four tax slots,
 * deposit, fee and discount, and string category, barcode and display fields; it has no logic of
 * its own.
 */
namespace DataModel
{
    public class Product
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public decimal Cost { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Each of the four numbered tax slots groups an ID, name, amount and rate; the slots are
        /// independent properties, so nothing here ties a rate to its amount.
        /// </summary>
        public string TaxID1 { get; set; }
        public string TaxName1 { get; set; }
        public decimal Tax1 { get; set; }
        public decimal TaxRate1 { get; set; }
        public string TaxID2 { get; set; }
        public string TaxName2 { get; set; }
        public decimal Tax2 { get; set; }
        public decimal TaxRate2 { get; set; }
        public string TaxID3 { get; set; }
        public string TaxName3 { get; set; }
        public decimal Tax3 { get; set; }
        public decimal TaxRate3 { get; set; }
        public string TaxID4 { get; set; }
        public string TaxName4 { get; set; }
        public decimal Tax4 { get; set; }
        public decimal TaxRate4 { get; set; }
        public decimal Deposit { get; set; }
        public decimal Fee { get; set; }
        public decimal Discount { get; set; }
        public string Area { get; set; }
        public string Barcodes { get; set; }
        public string HotButton { get; set; }
        public bool TempLock { get; set; }
        public string CategoryCode { get; set; }
        public string Category { get; set; }
    }
}
