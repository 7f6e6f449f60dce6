/*
 * Simulates a credit handler client with no real processing. ProcessTransaction marks the
 * transaction as processing, saves it through the injected service, blocks for half a second, and
 * then assigns a configurable final status. Every card is typed as stored value. Only the
 * account-management capability reports true. Batch, reversal and sale calls do nothing.
 */
using System.Collections.Generic;
using Service.Device;
using System.Threading.Tasks;

namespace Service.CreditHandler
{
    public class MockCreditHandlerClient : ICreditHandlerClient
    {
        public string StoredValueName { get; private set; }

        /// <summary>
        /// The final status given to every processed transaction. It is SUCCESS until
        /// SetTransactionOutputStatus changes it.
        /// </summary>
        private CreditHandlerTransactionStatus outputStatus;
        private IMagneticStripeReader msr;
        private ICreditHandlerService creditHandlerService;

        public MockCreditHandlerClient(IMagneticStripeReader msr, ICreditHandlerService creditHandlerService)
        {
            StoredValueName = "Mock Stored Value";
            outputStatus = CreditHandlerTransactionStatus.SUCCESS;
            this.msr = msr;
            this.creditHandlerService = creditHandlerService;
        }

        /// <summary>
        /// Affects only ProcessTransaction calls made afterwards, for example to simulate a failure
        /// status instead of SUCCESS.
        /// </summary>
        public void SetTransactionOutputStatus(CreditHandlerTransactionStatus outputStatus)
        {
            this.outputStatus = outputStatus;
        }

        public void ProcessTransaction(TransactionData transaction)
        {
            transaction.Status = CreditHandlerTransactionStatus.PROCESSING;
            // The save happens while the status is still PROCESSING. The final status set below is
            // not saved by this method.
            creditHandlerService.SaveToDB(transaction);
            // Blocks the calling thread for about 500 ms to simulate processor latency.
            Task.Delay(500).Wait();
            transaction.Status = this.outputStatus;
        }

        public void GetCardDataType(CardData cardData)
        {
            // The card's contents are ignored, and the CardType is overwritten on the passed
            // object.
            cardData.CardType = CardType.StoredValue;
        }

        public bool IsBarcodePayment(string barcode)
        {
            return false;
        }

        public void BatchTransactions(List<TransactionData> transactions)
        {

        }

        public void CreditReversal(TransactionData transaction)
        {
        }

        public void CreditSale(TransactionData transaction)
        {
        }

        public bool HasBarcodePayment()
        {
            return false;
        }

        public bool HasPromotionCodes()
        {
            return false;
        }

        public bool HasFingerprint()
        {
            return false;
        }

        public bool HasOfflineCC()
        {
            return false;
        }

        public bool HasNFC()
        {
            return false;
        }

        public bool DeviceDriven()
        {
            return false;
        }

        public bool HasAccountManagement()
        {
            // This is the only capability check that returns true.
            return true;
        }
    }
}
