/*
 * Rebuilds TransactionData objects from stored database rows and computes the money figures and
 * card identifiers the credit handler works with. LoadFromData maps plain columns directly,
 * deserializes the sale and card swipes from XML, and reads the account info from JSON.
 * GetSaleTotal is where sale items are summed, and it writes its results back onto the Sale. As a
 * result, GetGrandTotal and ApplyTieredPricing both refresh those stored totals as a side effect,
 * and ApplyTieredPricing totals again after changing item discounts or fees. The card-number
 * helpers choose one identifier from barcode, swipe, token or badge in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DataModel;
using Service.Configuration;
using Service.Configuration.Enums;
using System.Xml.Serialization;
using Service.Device;
using NLog;
using Service.CreditHandler.Helpers;

namespace Service.CreditHandler
{
    public static class TransactionDataExtensions
    {
        /// <summary>
        /// These serializers are built once per process and reused by every LoadFromData call, so
        /// the serializer setup cost is not paid for each row.
        /// </summary>
        private static XmlSerializer xs = new XmlSerializer(typeof(Sale));
        private static XmlSerializer xcs = new XmlSerializer(typeof(List<CardData>));
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static long GenerateTimestamp(this TransactionData transaction)
        {
            // The transaction argument is not read. A DateTimeOffset built from local time carries
            // the local offset, so the result is Unix seconds counted from UTC midnight, not local
            // midnight.
            return new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds();
        }

        /// <summary>
        /// DB Transaction to TransactionData
        /// </summary>
        /// <param name="transactions">The transactions read from the DB</param>
        /// <returns>The transactions that could be loaded</returns>
        public static List<TransactionData> LoadFromData(this List<DataModel.Transaction> transactions)
        {
            List<TransactionData> transList = new List<TransactionData>();
            try
            {
                // Rows that fail to load come back as null and are left out, so the result can be
                // shorter than the input. An exception outside a single row, such as a null list,
                // is logged and returns whatever was collected so far.
                foreach (DataModel.Transaction transaction in transactions)
                {
                    TransactionData transData = LoadFromData(transaction);

                    if (transData != null)
                    {
                        transList.Add(transData);
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while Loading Transactions from DB");
            }

            return transList;
        }

        /// <summary>
        /// Enum fields that fail to parse keep their default values and are only logged. An
        /// exception while reading the stored data returns null.
        /// </summary>
        public static TransactionData LoadFromData(this DataModel.Transaction transaction)
        {
            TransactionData trans = null;

            try
            {
                trans = new TransactionData()
                {
                    Id = transaction.Id,
                    Barcode = transaction.Barcode,
                    NumberOfAttempts = transaction.NumberOfAttempts,
                    ReloadAmount = transaction.ReloadAmount,
                    Token = transaction.Token,
                    TransactionId = transaction.TransactionId,
                    TransactionId2 = transaction.TransactionId2,
                    TransactionDate = transaction.TransactionDate,
                    ReloadTransactionId = transaction.ReloadTransactionId,
                    Offline = transaction.Offline
                };

                // Sale and card swipes are stored as XML text. A null or malformed column makes
                // the reader or the deserializer throw, and the catch below then turns the whole
                // row into null.
                using (XmlReader sales = XmlReader.Create(new StringReader(transaction.SaleData)))
                {
                    trans.Sale = (DataModel.Sale)xs.Deserialize(sales);
                }

                using (XmlReader cardSwipes = XmlReader.Create(new StringReader(transaction.CardSwipeData)))
                {
                    trans.CardSwipes = (List<CardData>)xcs.Deserialize(cardSwipes);
                }

                // Account info is stored as JSON. Unlike the XML columns, a JSON null or an empty
                // value can yield a null StoredValueInfo without throwing.
                trans.StoredValueInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AccountInfo>(transaction.StoredValueInfo);

                TransactionType transType;
                // Enum.TryParse accepts either a member name or a numeric string. On failure the
                // property keeps its default, so a bad TransactionType silently becomes the enum's
                // zero value.
                if (Enum.TryParse(transaction.TransactionType, out transType))
                {
                    trans.TransactionType = transType;
                }
                else
                {
                    logger.Error("Cannot successfully parse TransactionStatus from DB Transaction");
                }

                CreditHandlerTransactionStatus status = CreditHandlerTransactionStatus.SUBMITTED;
                // The SUBMITTED initial value does not act as a fallback, because TryParse
                // overwrites the out variable. On failure Status simply stays at the default set
                // by the constructor.
                if (Enum.TryParse(transaction.Status, out status))
                {
                    trans.Status = status;
                }
                else
                {
                    logger.Error("Cannot successfully parse TransactionStatus from DB Transaction");
                }

                TransactionMethod method;
                if (Enum.TryParse(transaction.TransactionMethod, out method))
                {
                    trans.TransactionMethod = method;
                }
                else
                {
                    logger.Error("Cannot successfully parse TransactionMethod from DB Transaction");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while Loading Transaction from DB");
                trans = null;
            }

            return trans;
        }

        public static SaleTotal GetSaleTotal(this TransactionData transaction)
        {
            SaleTotal saleTotal = new SaleTotal();
            // Every sum is quantity-weighted. For an item with price 10, fee 1, discount 2 and
            // quantity 3, TotalProducts gains (10+1-2)*3 = 27, SubTotal gains 30, TotalDiscounts
            // gains 6 and TotalFees gains 3. A null Sale or SaleItems throws here.
            saleTotal.TotalItems = transaction.Sale.SaleItems.Sum(x => x.Quantity);
            saleTotal.TotalProducts = transaction.Sale.SaleItems.Sum(x => (x.Price + x.Fee - x.Discount) * x.Quantity);
            saleTotal.SubTotal = transaction.Sale.SaleItems.Sum(x => x.Price * x.Quantity);
            saleTotal.TotalDiscounts = transaction.Sale.SaleItems.Sum(x => x.Discount * x.Quantity);
            saleTotal.TotalFees = transaction.Sale.SaleItems.Sum(x => x.Fee * x.Quantity);
            saleTotal.TotalDeposits = transaction.Sale.SaleItems.Sum(x => x.Deposit * x.Quantity);

            // TaxRate reports only the highest TaxRate1 among the items, and it is 0 when there
            // are no items.
            saleTotal.TaxRate = transaction.Sale.SaleItems.OrderByDescending(x => x.TaxRate1).Select(x => x.TaxRate1).FirstOrDefault();
            // This counts how many of the four tax slots are non-zero on at least one item.
            // MultipleTaxRates is true when two or more slots are in use, even if those slots are
            // on different items.
            saleTotal.MultipleTaxRates = (transaction.Sale.SaleItems.Where(x => x.TaxRate1 > 0).Any() ? 1 : 0) +
                 (transaction.Sale.SaleItems.Where(x => x.TaxRate2 > 0).Any() ? 1 : 0) +
                 (transaction.Sale.SaleItems.Where(x => x.TaxRate3 > 0).Any() ? 1 : 0) +
                 (transaction.Sale.SaleItems.Where(x => x.TaxRate4 > 0).Any() ? 1 : 0) > 1;

            // Each tax slot is charged on price plus fee minus discount, floored at 0, so an
            // over-discounted item adds no negative tax. In the example above with TaxRate1 0.08,
            // the tax is 9 * 0.08 * 3 = 2.16.
            saleTotal.TotalTaxes = transaction.Sale.SaleItems.Sum(x => (x.Price + x.Fee - x.Discount > 0 ? x.Price + x.Fee - x.Discount : 0) * x.TaxRate1 * x.Quantity);
            saleTotal.TotalTaxes += transaction.Sale.SaleItems.Sum(x => (x.Price + x.Fee - x.Discount > 0 ? x.Price + x.Fee - x.Discount : 0) * x.TaxRate2 * x.Quantity);
            saleTotal.TotalTaxes += transaction.Sale.SaleItems.Sum(x => (x.Price + x.Fee - x.Discount > 0 ? x.Price + x.Fee - x.Discount : 0) * x.TaxRate3 * x.Quantity);
            saleTotal.TotalTaxes += transaction.Sale.SaleItems.Sum(x => (x.Price + x.Fee - x.Discount > 0 ? x.Price + x.Fee - x.Discount : 0) * x.TaxRate4 * x.Quantity);

            // Deposits are added to the total but are never taxed, because they are left out of
            // the taxable base above.
            saleTotal.Total = saleTotal.TotalProducts + saleTotal.TotalDeposits;

            // Rounding is applied once, to the sum of all four slots, not to each item. The total
            // then includes the rounded figure, so Total equals TotalProducts plus TotalDeposits
            // plus TaxTotal to the cent.
            saleTotal.TotalTaxes = Math.Round(saleTotal.TotalTaxes, 2, MidpointRounding.AwayFromZero);
            saleTotal.Total += saleTotal.TotalTaxes;

            // Writing the totals back onto the Sale means any call to this method, including
            // GetGrandTotal, updates the Sale's stored totals.
            transaction.Sale.FeeTotal = saleTotal.TotalFees;
            transaction.Sale.DiscountTotal = saleTotal.TotalDiscounts;
            transaction.Sale.DepositTotal = saleTotal.TotalDeposits;
            transaction.Sale.ProductTotal = saleTotal.TotalProducts;
            transaction.Sale.TaxTotal = saleTotal.TotalTaxes;
            transaction.Sale.GrandTotal = saleTotal.Total;

            return saleTotal;
        }

        public static decimal GetGrandTotal(this TransactionData transaction)
        {
            return transaction.GetSaleTotal().Total;
        }

        public static void ApplyTieredPricing(this TransactionData transaction, IConfigurationService configuration)
        {
            // This call already refreshes the Sale totals, and the pricing is applied only when
            // the current grand total is positive.
            decimal total = transaction.GetSaleTotal().Total;

            if (total > 0)
            {
                decimal tieredPricingFee = configuration.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEE, 0M);
                tieredPricingFeeTypes tieredPricingFeeType = configuration.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGFEETYPE, tieredPricingFeeTypes.FIXED);
                tieredPricingTypes tieredPricingType = configuration.GetValue(SettingNames.TIEREDPRICING_TIEREDPRICINGTYPE, tieredPricingTypes.DISABLED);

                if (tieredPricingFee > 0 && transaction.TransactionType == TransactionType.Purchase)
                {
                    // With CASH_ONLY, any payment type other than cash lowers each item's price by
                    // adding to Discount. The adjustment is skipped for an item when it would push
                    // the discount past price plus fee.
                    if (tieredPricingType == tieredPricingTypes.CASH_ONLY && transaction.Sale.PaymentTypeId != PaymentTypes.Cash)
                    {
                        if (tieredPricingFeeType == tieredPricingFeeTypes.PERCENT)
                        {
                            transaction.Sale.SaleItems.ForEach(x =>
                            {
                                // The percentage is taken from the base price alone and rounded
                                // half away from zero. For example, price 4.99 at a setting of 3
                                // gives 0.1497, which rounds to 0.15.
                                var fee = Math.Round((x.Price) * (tieredPricingFee / 100), 2, MidpointRounding.AwayFromZero);

                                if (x.Discount + fee <= x.Price + x.Fee)
                                {
                                    x.Discount += fee;
                                }
                            });
                        }
                        else if (tieredPricingFeeType == tieredPricingFeeTypes.FIXED)
                        {
                            transaction.Sale.SaleItems.ForEach(x =>
                            {
                                if (x.Discount + tieredPricingFee <= x.Price + x.Fee)
                                {
                                    x.Discount += tieredPricingFee;
                                }
                            });
                        }
                    }
                    else if (tieredPricingType == tieredPricingTypes.CASHLESS_ONLY)
                    {
                        // With CASHLESS_ONLY, a cash payment raises each item's Fee instead. The
                        // same cap uses the item's fee before this increase is added.
                        if (transaction.Sale.PaymentTypeId == PaymentTypes.Cash)
                        {
                            if (tieredPricingFeeType == tieredPricingFeeTypes.PERCENT)
                            {
                                transaction.Sale.SaleItems.ForEach(x =>
                                {
                                    var fee = Math.Round((x.Price) * (tieredPricingFee / 100), 2, MidpointRounding.AwayFromZero);
                                    if (x.Discount + fee <= x.Price + x.Fee)
                                    {
                                        x.Fee += fee;
                                    }
                                });
                            }
                            else if (tieredPricingFeeType == tieredPricingFeeTypes.FIXED)
                            {
                                transaction.Sale.SaleItems.ForEach(x =>
                                {
                                    if (x.Discount + tieredPricingFee <= x.Price + x.Fee)
                                    {
                                        x.Fee += tieredPricingFee;
                                    }
                                });
                            }
                        }
                    }

                    // Totals are recomputed so the Sale reflects the changed discounts or fees.
                    // Any path through this block returns here, even when no item was changed.
                    transaction.GetSaleTotal();
                    return;
                }

                logger.Warn("Unable to determine Tiered Pricing Type from configuration setting");
            }
        }

        /// <summary>
        /// In case we have multiple transactions for the same paypoint we want to copy the original to the Reload for printing and email purposes
        /// </summary>
        /// <param name="transaction">The reload transaction</param>
        /// <param name="copyFrom">The original transaction</param>
        public static void CopyStoredValue(this TransactionData transaction, TransactionData copyFrom)
        {
            List<TransactionMethod> transMethods = new List<TransactionMethod>()
            {
                TransactionMethod.Token,
                TransactionMethod.Swiped,
                TransactionMethod.Barcode
            };

            // Only token, swipe and barcode identities are copied, and only the field for that
            // method is copied. Other identity fields on the target are left as they were.
            if (copyFrom.TransactionMethod != TransactionMethod.Unknown && transMethods.Contains(copyFrom.TransactionMethod))
            {
                transaction.TransactionMethod = copyFrom.TransactionMethod;

                switch (copyFrom.TransactionMethod)
                {
                    case TransactionMethod.Token:
                        transaction.Token = copyFrom.Token;
                        break;

                    case TransactionMethod.Swiped:
                        if (transaction.CardSwipes == null)
                        {
                            transaction.CardSwipes = new List<CardData>();
                        }

                        // Existing swipes on the target are cleared, so after the copy it holds
                        // exactly one entry, taken from the source's first Track2 swipe.
                        if (transaction.CardSwipes.Any())
                        {
                            transaction.CardSwipes.Clear();
                        }

                        transaction.CardSwipes.Add(copyFrom.CardSwipes.Where(x => x.CardType == CardType.Track2).FirstOrDefault());
                        break;

                    case TransactionMethod.Barcode:
                        transaction.Barcode = copyFrom.Barcode;
                        break;

                    default:
                        break;
                }
            }
        }

        public static string ToJson(this DataModel.Sale sale)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(sale);
        }

        public static string GetStoredValueCardNumber(this TransactionData transaction)
        {
            string cardNumber = string.Empty;

            // The identifier is chosen by priority: barcode first, then the first Track2 swipe,
            // then token, then badge number. An empty string means none of these is set.
            if (!string.IsNullOrEmpty(transaction.Barcode))
            {
                cardNumber = transaction.Barcode;
            }
            else
            if (transaction.CardSwipes != null && transaction.CardSwipes.Where(x => x.CardType == CardType.Track2).Any())
            {
                // The number is read from after the first ';' and is at most 16 characters long.
                // For a 40-character masked track starting with ';', 39 characters remain, so 16
                // are taken from index 1. If there is no ';', IndexOf gives -1 and the substring
                // starts at index 0.
                var track = transaction.CardSwipes.Where(x => x.CardType == CardType.Track2).FirstOrDefault().Track2Masked;
                //track2 for some cards is short
                int Length = track.Length - (track.IndexOf(";") + 1) > 16 ? 16 : track.Length - (track.IndexOf(";") + 1);
                cardNumber = track.Substring(track.IndexOf(";") + 1, Length);
            }
            else if (!string.IsNullOrEmpty(transaction.Token))
            {
                cardNumber = transaction.Token;
            }
            else if (!string.IsNullOrEmpty(transaction.BadgeNum))
            {
                cardNumber = transaction.BadgeNum;
            }

            return cardNumber;
        }

        /// <summary>
        /// This follows the same order as GetStoredValueCardNumber, except badge number is never
        /// used, so a badge-only transaction returns an empty string here.
        /// </summary>
        public static string GetStoredValueVeCashCardNumber(this TransactionData transaction, bool isElbenexCard)
        {
            string cardNumber = string.Empty;

            if (!string.IsNullOrEmpty(transaction.Barcode))
            {
                cardNumber = transaction.Barcode;
            }
            else if (transaction.CardSwipes != null && transaction.CardSwipes.Where(x => x.CardType == CardType.Track2).Any())
            {
                var track = transaction.CardSwipes.Where(x => x.CardType == CardType.Track2).FirstOrDefault().Track2Masked;

                //Getting issue with track2 - it also has a check digit, so was just chopping off the last '=' character
                int Length;
                if (isElbenexCard)
                {
                    // For a track like ";1234567890=…", the part before the first '=' is 11
                    // characters long. Subtracting 1 gives 10, and the substring from index 1
                    // yields "1234567890", so the ';' is skipped and the number ends just before
                    // the '='.
                    Length = track.Split('=')[0].Length - 1;
                }
                else
                {
                    Length = track.Length - (track.IndexOf(";") + 1) > 16 ? 16 : track.Length - (track.IndexOf(";") + 1);
                }

                cardNumber = track.Substring(track.IndexOf(";") + 1, Length);
            }
            else if (!string.IsNullOrEmpty(transaction.Token))
            {
                cardNumber = transaction.Token;
            }

            return cardNumber;
        }

        public static bool IsStoredValue(this TransactionData transaction)
        {
            // Any transaction carrying a barcode, a Track2 swipe, a token or a badge number counts
            // as stored value, even if it was paid some other way.
            return !string.IsNullOrEmpty(transaction.GetStoredValueCardNumber());
        }
    }
}
