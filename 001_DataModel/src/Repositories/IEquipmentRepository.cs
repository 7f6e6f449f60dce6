/*
 * Declares the reads, writes and status changes the kiosk services make against the local store.
 * Catalogue data such as products, promotions, planogram slots and advertisements is replaced
 * through Upsert and Remove calls. Records the kiosk creates itself, such as sales, reloads, bills
 * and messages, are written, read back through the GetPending calls, and marked complete once the
 * back office has them.
 */
using System;
using System.Collections.Generic;

namespace DataModel.Repositories
{
    /// <summary>
    /// The kiosk's data store: what EquipmentRepositorySqlite offers to the services.
    /// </summary>
    public interface IEquipmentRepository
    {
        List<Advertisement> GetAdvertisements();
        void RemoveAdvertisements(List<Advertisement> advertisements);
        void UpsertAdvertisement(Advertisement advertisement);
        void UpsertBalance(Balance balance);
        Balance GetBalanceByHash(string hash);
        void UpsertBills(List<Bill> bills);
        DateTime GetLastCollection();
        /// <summary>
        /// Bills stored through UpsertBills come back here until a collection is posted; the
        /// middleware tests wait for this list to empty.
        /// </summary>
        List<Bill> GetPendingCollections();
        void MarkPendingCollectionsCollected();
        void MarkPendingCollectionsComplete(List<Bill> bills);
        List<string> GetDataFileDownloadList(List<string> dataFileGuids);
        void UpsertDataFile(DataFile datafile);
        void RemoveDataFile(DataFile datafile);
        DataFile GetDataFile(string dataFileId);
        void UpsertDisplayograms(List<Displayogram> displayograms);
        List<Fingerprint> GetFingerprints();
        Fingerprint GetAccountFingerprint(string accountId);
        void UpsertFingerprint(Fingerprint fingerprint);
        void RemoveAccountFingerprint(string accountId);
        List<Language> GetAllLanguages();
        void AddLanguages(List<Language> languages);
        /// <summary>
        /// The message type decides which queue a row joins: in the middleware tests an EMAIL
        /// message is read through GetPendingMessages and an EQUIPMENTALERT through
        /// GetPendingEvents, and each queue is marked complete separately.
        /// </summary>
        bool AddMessage(MessageTypes messageType, string recipient, string subject, string body = "", Sale sale = null, string dataFileGuid = "");
        List<Message> GetPendingMessages();
        List<Message> GetPendingEvents();
        void MarkPendingMessagesComplete(List<Message> messages);
        /// <summary>
        /// The slots a product update brings are read back with active set to false.
        /// </summary>
        List<PlanogramSlot> GetPlanogramSlots(bool? active);
        PlanogramSlot GetPlanogramSlot(int slotNum, bool? active);
        void UpsertPlanogramSlot(PlanogramSlot planogramSlot);
        void RemovePlanogramSlots(List<PlanogramSlot> RemovePlanogramSlot);
        List<Product> GetProducts();
        Product GetProduct(string productCode);
        void RemoveProducts(List<Product> products);
        int UpsertProduct(Product product);
        void SetTempLockByAreas(List<string> areaNames, bool locked);
        bool IsTempProbeLocked(List<string> areaNames);
        List<ProductImage> GetProductImages();
        ProductImage GetProductImage(string productCode, string imageType);
        void UpsertProductImages(List<ProductImage> productImages);
        void RemoveProductImages(List<ProductImage> localToDelete);
        int UpsertReload(Reload reload);
        List<Reload> GetPendingReloads();
        void MarkPendingReloadsComplete(List<Reload> reloads);
        int UpsertSale(Sale sale);
        /// <summary>
        /// A sale written through UpsertSale stays in this list until MarkPendingSalesComplete is
        /// called with it.
        /// </summary>
        List<Sale> GetAllPendingSales();
        List<Sale> AllSales();
        DateTime GetLastSalePostedDate();
        void MarkPendingSalesComplete(List<Sale> sales);
        bool UpsertSetting(Setting setting);
        bool UpdateSettings(List<Setting> settings);
        List<Setting> GetAllSettings();
        int UpsertTransaction(Transaction transaction);
        List<Transaction> MarkAbandonedTransactions(DateTime cutoff);
        List<Transaction> GetOfflineCCReloads();
        List<Transaction> GetOfflineReloads();
        /// <summary>
        /// A sale the credit handler has taken offline is found here, so a restarted handler can
        /// retry it.
        /// </summary>
        List<Transaction> GetOfflineSales();
        Transaction GetReloadTransaction(int reloadTransactionId);
        Transaction GetTransaction(int transactionId);
        List<Promotion> GetPromos();
        void RemovePromos(List<Promotion> promos);
        int UpsertPromos(Promotion promotion);
        void RemovePromotionProducts(List<PromotionProduct> PromotionProducts);
        List<Stats> GetNetworkUsage();
        void UpsertNetworkUsage(List<Stats> networkUsage);
    }
}
