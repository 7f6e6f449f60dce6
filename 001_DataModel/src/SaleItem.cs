/*
 * One line of a Sale: product code and name, quantity, price and cost, four tax slots laid out
 * like Product's, fee, deposit, discount, scanned barcode and a promotion ID.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace DataModel
{
    public class SaleItem
    {
        public int Id { get; set; }
        public int SaleId { get; set; }
        /// <summary>
        /// The parent Sale is skipped by both XML and JSON serializers, so serializing an item
        /// writes only SaleId and never walks back up into the sale and its items.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public Sale Sale { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public decimal Tax1 { get; set; }
        public decimal TaxRate1 { get; set; }
        public string TaxId1 { get; set; }
        public string TaxName1 { get; set; }
        public decimal Tax2 { get; set; }
        public decimal TaxRate2 { get; set; }
        public string TaxId2 { get; set; }
        public string TaxName2 { get; set; }
        public decimal Tax3 { get; set; }
        public decimal TaxRate3 { get; set; }
        public string TaxId3 { get; set; }
        public string TaxName3 { get; set; }
        public decimal Tax4 { get; set; }
        public decimal TaxRate4 { get; set; }
        public string TaxId4 { get; set; }
        public string TaxName4 { get; set; }
        public decimal Fee { get; set; }
        public decimal Deposit { get; set; }
        public decimal Discount { get; set; }
        public string ScannedBarcode { get; set; }
        public int PromotionId { get; set; }
    }
}
