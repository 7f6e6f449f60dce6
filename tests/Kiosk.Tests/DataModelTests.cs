/*
 * Exercises the repository's sale and offline-transaction queries. A sale with two items is
 * stored, read back as pending with its items and tax rate, then cleared by marking it complete.
 * Four transactions are stored with enum names as their type, method and status. The test then
 * checks which of them each offline query returns, and that three are marked abandoned.
 */
using DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Kiosk.Tests
{
    public class DataModelTests
    {
        /// <summary>
        /// GrandTotal 3.75 equals 1.25 × 1 plus 1.25 × 2, before any tax. Only A1 carries a tax
        /// rate, so reading it back shows whether four decimal places survive the round trip.
        /// </summary>
        private static Sale NewSale(string id) => new Sale
        {
            TransactionId = id,
            TransactionDate = DateTime.Now,
            GrandTotal = 3.75M,
            PaymentTypeId = PaymentTypes.CreditCard,
            SaleItems = new List<SaleItem>
            {
                new SaleItem { ProductCode = "A1", ProductName = "Water", Quantity = 1, Price = 1.25M, TaxRate1 = 0.0825M },
                new SaleItem { ProductCode = "B2", ProductName = "Chips", Quantity = 2, Price = 1.25M }
            }
        };

        [Fact]
        public void SaleIsPendingUntilMarkedComplete()
        {
            var repository = TestDatabase.NewRepository();
            int id = repository.UpsertSale(NewSale("T1"));
            // A non-zero id is taken as the sign that the sale was inserted.
            Assert.NotEqual(0, id);

            var pending = repository.GetAllPendingSales();
            var sale = Assert.Single(pending);
            Assert.Equal(2, sale.SaleItems.Count);
            Assert.Equal(0.0825M, sale.SaleItems.Single(x => x.ProductCode == "A1").TaxRate1);

            // The list just read is passed back for marking, so the next query must come back
            // empty.
            repository.MarkPendingSalesComplete(pending);
            Assert.Empty(repository.GetAllPendingSales());
        }

        [Fact]
        public void OfflineTransactionsAreFoundByTheNamesTheCreditHandlerStores()
        {
            var repository = TestDatabase.NewRepository();
            // The credit handler stores the names of its enums with ToString().
            repository.UpsertTransaction(new Transaction { TransactionId = "S1", TransactionDate = DateTime.Now, LastAttempt = DateTime.Now, TransactionType = TransactionType.Credit.ToString(), TransactionMethod = TransactionMethod.Swiped.ToString(), Status = TransactionStatus.SUBMITTED.ToString() });
            repository.UpsertTransaction(new Transaction { TransactionId = "R1", TransactionDate = DateTime.Now, LastAttempt = DateTime.Now, TransactionType = TransactionType.Reload.ToString(), TransactionMethod = TransactionMethod.Cash.ToString(), Status = TransactionStatus.PROCESSING.ToString() });
            repository.UpsertTransaction(new Transaction { TransactionId = "R2", TransactionDate = DateTime.Now, LastAttempt = DateTime.Now, TransactionType = TransactionType.Reload.ToString(), TransactionMethod = TransactionMethod.Bank.ToString(), Status = TransactionStatus.SUBMITTED.ToString() });
            // S2 is the only transaction with SUCCESS. It appears in none of the offline lists
            // below and is not among the three marked abandoned.
            repository.UpsertTransaction(new Transaction { TransactionId = "S2", TransactionDate = DateTime.Now, LastAttempt = DateTime.Now, TransactionType = TransactionType.Sale.ToString(), TransactionMethod = TransactionMethod.Swiped.ToString(), Status = TransactionStatus.SUCCESS.ToString() });

            Assert.Equal("S1", Assert.Single(repository.GetOfflineSales()).TransactionId);
            Assert.Equal("R1", Assert.Single(repository.GetOfflineReloads()).TransactionId);
            // R1 (Cash, PROCESSING) and R2 (Bank, SUBMITTED) are both reloads. R2 is the one
            // expected from the card-reload query and R1 the one from the plain reload query.
            Assert.Equal("R2", Assert.Single(repository.GetOfflineCCReloads()).TransactionId);

            // The cutoff, one minute ahead, is later than every LastAttempt set above. The three
            // unfinished transactions, S1, R1 and R2, must come back, and S1 must then drop out of
            // the offline sales.
            var abandoned = repository.MarkAbandonedTransactions(DateTime.Now.AddMinutes(1));
            Assert.Equal(3, abandoned.Count);
            Assert.Empty(repository.GetOfflineSales());
        }
    }
}
