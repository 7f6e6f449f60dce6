/*
 * Serializes a sale with Json.NET into the field names and shapes the back office expects, not
 * into the entity's own layout.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace DataModel
{
    public static class SaleExtensions
    {
        /// <summary>
        /// The sale with its items as JSON, in the shape the back office reads as a SaleDTO.
        /// </summary>
        public static string ToSaleDTO(this Sale sale)
        {
            // A DateTime of Local or Unspecified kind gets the local zone's offset, and a Utc one
            // gets zero. The payment type goes out as its number, the TaxId names become TaxID,
            // and a null SaleItems list is written as null.
            return JsonConvert.SerializeObject(new
            {
                TransactionDateOffset = new DateTimeOffset(sale.TransactionDate),
                sale.TransactionId,
                sale.TieredPricing,
                PaymentTypeId = (int)sale.PaymentTypeId,
                sale.GrandTotal,
                SaleItems = sale.SaleItems?.Select(x => new
                {
                    x.PromotionId, x.Deposit, x.Discount, x.Fee, x.Price,
                    x.Tax1, x.Tax2, x.Tax3, x.Tax4, x.TaxRate1, x.TaxRate2, x.TaxRate3, x.TaxRate4,
                    x.ProductCode, x.ProductName, x.ScannedBarcode,
                    TaxID1 = x.TaxId1, TaxID2 = x.TaxId2, TaxID3 = x.TaxId3, TaxID4 = x.TaxId4,
                    x.Quantity
                })
            });
        }
    }
}
