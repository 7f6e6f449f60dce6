/*
 * Stores and reads the equipment's local data through Entity Framework: advertisements, balances,
 * bills, data files, display and planogram data, fingerprints, languages, messages, products and
 * their images, reloads, sales, settings, transactions, promotions and network statistics. Each
 * public method opens its own short-lived EfDbContext, runs one query or one batch of changes,
 * calls SaveChanges and disposes the context. Entities handed back to callers are therefore no
 * longer tracked, and methods that take such entities back attach them to a fresh context before
 * changing or removing them. Most methods catch any exception, log it and return null, 0, false or
 * DateTime.MinValue, while null arguments and several Remove methods throw to the caller. Queued
 * work is marked by a null ProcessedDate or CollectionDate: the Get…Pending methods select rows
 * without the stamp and the Mark… methods set it, so callers read, process, then mark.
 */
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.SQLite;
using System.Linq;
using static Common.CommonValues;

namespace DataModel.Repositories
{
    public class EquipmentRepositorySqlite : IEquipmentRepository
    {
        #region Variables

        /// <summary>
        /// Logger for this class; every catch block in the repository writes the exception here
        /// instead of rethrowing it.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only by the constructor and passed to each new EfDbContext; no connection or context
        /// stays open between calls.
        /// </summary>
        private string connectionString = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// The string is stored without being checked or opened, so a bad connection string first
        /// appears as a logged error or a thrown exception on the first call that uses it.
        /// </summary>
        public EquipmentRepositorySqlite(string connectionString)
        {
            this.connectionString = connectionString;
        }

        #endregion

        #region Advertisement

        /// <summary>
        /// Returns every advertisement with its DataFile, or null (not an empty list) if the query
        /// fails.
        /// </summary>
        public List<Advertisement> GetAdvertisements()
        {
            List<Advertisement> advs = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // DataFile is loaded eagerly with Include because the context is disposed
                    // before the list is returned, so the navigation could not be loaded
                    // afterwards.
                    advs = db.Advertisements
                        .Include(x => x.DataFile)
                        .ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return advs;
        }

        /// <summary>
        /// Deletes the given advertisements. There is no try/catch here, so a database error, or an
        /// advertisement whose row is already gone, surfaces from SaveChanges as an exception to
        /// the caller.
        /// </summary>
        public void RemoveAdvertisements(List<Advertisement> advertisements)
        {
            if (advertisements == null)
            {
                throw new ArgumentNullException();
            }

            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                foreach (Advertisement adv in advertisements)
                {
                    // Objects from GetAdvertisements belong to a disposed context; attaching them
                    // as Unchanged is what lets RemoveRange mark them for deletion in this one.
                    db.Advertisements.Attach(adv);
                }

                db.Advertisements.RemoveRange(advertisements);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Looks the advertisement up by Id and copies the listed fields onto the tracked row,
        /// creating that row when it is missing. The caller's object is never attached itself, so
        /// only the properties assigned below are persisted; a new Advertisement property has to be
        /// added to that list to be stored.
        /// </summary>
        public void UpsertAdvertisement(Advertisement advertisement)
        {
            if (advertisement == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    Advertisement adv = db.Advertisements.Where(p => p.Id == advertisement.Id).FirstOrDefault();
                    if (adv == null)
                    {
                        // The new row keeps the caller's Id, so the same advertisement sent again
                        // later is found by the lookup above and updated rather than duplicated.
                        adv = new Advertisement() { Id = advertisement.Id };
                        db.Advertisements.Add(adv);
                    }

                    adv.AdvertisementType = advertisement.AdvertisementType;
                    adv.Title = advertisement.Title;
                    adv.Description = advertisement.Description;
                    adv.StartDate = advertisement.StartDate;
                    adv.EndDate = advertisement.EndDate;
                    adv.ScreenSaver = advertisement.ScreenSaver;
                    adv.HomeScreen = advertisement.HomeScreen;
                    adv.FullScreen = advertisement.FullScreen;
                    adv.ShowTitle = advertisement.ShowTitle;
                    adv.DataFileGuid = advertisement.DataFileGuid;
                    adv.LastUpdatedUtc = advertisement.LastUpdatedUtc;
                    adv.ProductId = advertisement.ProductId;

                    // One save covers both cases: for a new row it inserts the row with all copied
                    // fields, and for an existing row change tracking writes only the properties
                    // whose values actually differ.
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region Balance

        /// <summary>
        /// Balances are identified by Hash, not by Id, so an empty Hash is rejected before any
        /// database work. After that, errors are logged and not thrown.
        /// </summary>
        public void UpsertBalance(Balance balance)
        {
            if (balance == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(balance.Hash))
            {
                throw new ArgumentException("Balance.Hash cannot be empty");
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    Balance existingBalance = db.Balances
                        .Where(b => b.Hash == balance.Hash)
                        .FirstOrDefault();

                    if (existingBalance == null)
                    {
                        // A new balance inserts the caller's own object, so the Created and
                        // LastUpdated values stamped here are also visible on that object after
                        // the call returns.
                        existingBalance = balance;
                        existingBalance.Created = existingBalance.LastUpdated = DateTime.Now;

                        db.Balances.Add(balance);
                    }
                    else
                    {
                        // changed makes LastUpdated move only on a real difference. For example,
                        // resending Amount 12.50 with the same AccountId and the same non-empty
                        // Attributes leaves every field, including LastUpdated, as it was.
                        bool changed = false;
                        if (existingBalance.AccountId != balance.AccountId)
                        {
                            existingBalance.AccountId = balance.AccountId;
                            changed = true;
                        }

                        if (existingBalance.Amount != balance.Amount)
                        {
                            existingBalance.Amount = balance.Amount;
                            changed = true;
                        }

                        // A stored empty or null Attributes always counts as a change, even when
                        // the incoming value is also empty, so such a balance gets a new
                        // LastUpdated on every call.
                        if (string.IsNullOrEmpty(existingBalance.Attributes) || existingBalance.Attributes != balance.Attributes)
                        {
                            existingBalance.Attributes = balance.Attributes;
                            changed = true;
                        }

                        if (changed)
                        {
                            existingBalance.LastUpdated = DateTime.Now;
                        }
                    }

                    // Also runs when nothing changed; with no modified entries it writes nothing.
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Returns the first balance with the given hash, or null when none matches or the query
        /// fails.
        /// </summary>
        public Balance GetBalanceByHash(string hash)
        {
            Balance balance = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    balance = db.Balances.Where(b => b.Hash == hash).FirstOrDefault();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return balance;
        }

        #endregion

        #region Bill

        /// <summary>
        /// Returns every bill, collected or not, or null on failure.
        /// </summary>
        public List<Bill> GetBills()
        {
            List<Bill> bills = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    bills = db.Bills.ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return bills;
        }

        /// <summary>
        /// Inserts each bill that is not already stored. A stored bill with the same AcceptedDate
        /// and Denomination counts as the same bill and is logged as a duplicate instead of being
        /// inserted.
        /// </summary>
        public void UpsertBills(List<Bill> bills)
        {
            if (bills == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    foreach (Bill bill in bills)
                    {
                        // This query goes to the database. It can see bills added earlier in this
                        // loop only because each insert is saved at once; for example, two bills
                        // of denomination 5 with the same AcceptedDate in one list give one insert
                        // and one duplicate warning.
                        var existingBill = db.Bills.Where(x => x.AcceptedDate == bill.AcceptedDate && x.Denomination == bill.Denomination).FirstOrDefault();
                        if (existingBill == null)
                        {
                            db.Bills.Add(bill);
                            // Saving per bill also means that if a later bill fails, the bills
                            // before it stay stored and the rest of the list is skipped by the
                            // catch.
                            db.SaveChanges();
                        }
                        else
                        {
                            logger.Warn($"Duplicate bill - bill {bill.Denomination} {bill.AcceptedDate}");
                        }
                    }
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Returns the most recent CollectionDate of any bill. DateTime.MinValue is returned both
        /// when no bill has been collected yet and when the query fails.
        /// </summary>
        public DateTime GetLastCollection()
        {
            DateTime last = DateTime.MinValue;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // The filter and ordering run in the database, and FirstOrDefault takes the
                    // top row, so only one bill is loaded.
                    var dbsOrderedByDate = db.Bills.Where(b =>
                        b.CollectionDate != null)
                        .OrderByDescending(b => b.CollectionDate);


                    Bill bill = dbsOrderedByDate.FirstOrDefault();
                    if (bill != null)
                    {
                        last = bill.CollectionDate.Value;
                    }
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return last;
        }

        /// <summary>
        /// A bill is pending once it has a CollectionDate but no ProcessedDate; bills that were
        /// never collected are not included. Returns null on failure.
        /// </summary>
        public List<Bill> GetPendingCollections()
        {
            List<Bill> bills = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    bills = db.Bills.Where(x =>  x.ProcessedDate == null && x.CollectionDate != null).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return bills;
        }

        /// <summary>
        /// Gives every bill without a CollectionDate the same timestamp, read once before the loop,
        /// so all bills gathered in one run share one collection time. Those bills then appear in
        /// GetPendingCollections until MarkPendingCollectionsComplete stamps their ProcessedDate.
        /// </summary>
        public void MarkPendingCollectionsCollected()
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    var bills = db.Bills.Where(x => x.CollectionDate == null).ToList();
                    var collectionDate = DateTime.Now;
                    bills.ForEach(x =>
                    {
                        if (!x.CollectionDate.HasValue)
                        {
                            x.CollectionDate = collectionDate;
                        }
                    });

                    // The bills were loaded by this context, so the new CollectionDate values are
                    // already tracked and one save writes them all.
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Stamps ProcessedDate with the current time on the given bills, usually the list from
        /// GetPendingCollections. Bills that already have a ProcessedDate are attached but left
        /// unchanged, so calling this twice with the same list keeps the first timestamp.
        /// </summary>
        public void MarkPendingCollectionsComplete(List<Bill> bills)
        {
            if (bills == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    bills.ForEach(x =>
                    {
                        // Attach has to come before the assignment: Attach records the current
                        // values as the originals, so a change made before attaching would not be
                        // seen and would not be saved.
                        db.Bills.Attach(x);

                        if (!x.ProcessedDate.HasValue)
                        {
                            x.ProcessedDate = DateTime.Now;
                        }
                    });

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region Data Files

        /// <summary>
        /// Returns the ids in dataFileGuids that have no DataFile row yet, that is, the files still
        /// to be fetched. Returns null if the lookup fails.
        /// </summary>
        public List<string> GetDataFileDownloadList(List<string> dataFileGuids)
        {
            List<string> toDownload = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    var dbs = db.DataFiles.ToList();
                    // Left outer join: GroupJoin pairs each requested id with its matching stored
                    // files, and DefaultIfEmpty yields null where there are none; the Where keeps
                    // only those unmatched ids. Because dataFileGuids is an in-memory list, the
                    // join runs in memory and reads every DataFile row, including its Data.
                    // Example: requested a, b, c with only b stored gives a, c. An id repeated in
                    // the input appears repeated in the result, and ids are compared
                    // case-sensitively.
                    toDownload = dataFileGuids
                        .GroupJoin(db.DataFiles,
                            g => g,
                            d => d.Id,
                            (g, gj) => new { g, gj })
                        .SelectMany(d => d.gj.DefaultIfEmpty(),
                            (g, d) => new { g, d })
                        .Where(d => d.d == null)
                        .Select(d => d.g.g)
                        .ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return toDownload;
        }

        /// <summary>
        /// Data files are keyed by the caller's Id. A missing row is created with that Id, and only
        /// Data is copied, whether the row is new or already existed.
        /// </summary>
        public void UpsertDataFile(DataFile datafile)
        {
            if (datafile == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    DataFile df = db.DataFiles.Where(x => x.Id == datafile.Id).FirstOrDefault();
                    if (df == null)
                    {
                        df = new DataFile() { Id = datafile.Id };
                        db.DataFiles.Add(df);
                    }

                    df.Data = datafile.Data;

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Deletes the given file without a try/catch, so a file whose row is not in the database
        /// makes SaveChanges throw to the caller.
        /// </summary>
        public void RemoveDataFile(DataFile datafile)
        {
            if (datafile == null)
            {
                throw new ArgumentNullException();
            }

            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                db.DataFiles.Attach(datafile);
                db.DataFiles.Remove(datafile);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// An empty or null id throws ArgumentNullException. Otherwise returns the file with its
        /// Data, or null when it is absent or the query fails.
        /// </summary>
        public DataFile GetDataFile(string dataFileId)
        {
            if (string.IsNullOrEmpty(dataFileId))
            {
                throw new ArgumentNullException();
            }

            DataFile df = null;
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    df = db.DataFiles.Where(x => x.Id == dataFileId).FirstOrDefault();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return df;
        }

        #endregion

        #region Displayograms

        /// <summary>
        /// Returns the whole displayogram table, or null on failure.
        /// </summary>
        public List<Displayogram> GetDisplayogram()
        {
            List<Displayogram> displayogram = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    displayogram = db.Displayograms.ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return displayogram;
        }

        /// <summary>
        /// Replaces the whole table with the given list. Deletes and inserts are written in one
        /// SaveChanges, which EF runs in one transaction, so if it fails the old rows remain. An
        /// empty list simply clears the table.
        /// </summary>
        public void UpsertDisplayograms(List<Displayogram> displayograms)
        {
            if (displayograms == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // RemoveRange over the DbSet first loads every stored row so that each can be
                    // tracked and marked deleted.
                    db.Displayograms.RemoveRange(db.Displayograms);

                    if (displayograms.Any())
                    {
                        db.Displayograms.AddRange(displayograms);
                    }

                    db.SaveChanges();
                }
            }
            catch (Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region FingerPrints

        /// <summary>
        /// Returns all fingerprints ordered by Id, or null on failure.
        /// </summary>
        public List<Fingerprint> GetFingerprints()
        {
            List<Fingerprint> fingerprints = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    fingerprints = db.Fingerprints.OrderBy(x => x.Id).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return fingerprints;
        }

        /// <summary>
        /// An empty account id throws. The result comes from this method's own context, so it is
        /// not tracked by any other context; returns null when the account has no fingerprint or
        /// the query fails.
        /// </summary>
        public Fingerprint GetAccountFingerprint(string accountId)
        {
            if (string.IsNullOrEmpty(accountId))
            {
                throw new ArgumentNullException();
            }

            Fingerprint fp = null;
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    fp = db.Fingerprints.Where(x => x.AccountId == accountId).FirstOrDefault();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return fp;
        }

        /// <summary>
        /// Keeps one fingerprint per AccountId. A new one inserts the caller's object with Created
        /// and LastAccessed set to now. An existing one gets the new FmdData and TokenData, while
        /// its Created and LastAccessed are kept.
        /// </summary>
        public void UpsertFingerprint(Fingerprint fingerprint)
        {
            if (fingerprint == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(fingerprint.AccountId))
            {
                throw new ArgumentException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // The lookup runs in GetAccountFingerprint's own, already disposed, context,
                    // so the entity it returns is not tracked by db.
                    Fingerprint fp = GetAccountFingerprint(fingerprint.AccountId);
                    if (fp == null)
                    {
                        fp = fingerprint;
                        fp.Created = DateTime.Now;
                        fp.LastAccessed = DateTime.Now;
                        db.Fingerprints.Add(fp);
                    }
                    else
                    {
                        // Attaching before the assignments is what makes change tracking see the
                        // new FmdData and TokenData; without it, SaveChanges would write nothing.
                        db.Fingerprints.Attach(fp);
                        fp.AccountId = fingerprint.AccountId;
                        fp.FmdData = fingerprint.FmdData;
                        fp.TokenData = fingerprint.TokenData;
                    }

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Removes every fingerprint row for the account, not only the first row that
        /// GetAccountFingerprint finds. The existence check is a separate query; if it fails, it
        /// logs and returns null, so nothing is removed and no error reaches the caller.
        /// </summary>
        public void RemoveAccountFingerprint(string accountId)
        {
            if (string.IsNullOrEmpty(accountId))
            {
                throw new ArgumentNullException();
            }

            if (GetAccountFingerprint(accountId) != null)
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // These rows are loaded by this same context, so the Attach calls below find
                    // them already tracked as Unchanged before RemoveRange marks them deleted.
                    List<Fingerprint> fps = db.Fingerprints.Where(fp => fp.AccountId == accountId).ToList();
                    fps.ForEach(x => db.Fingerprints.Attach(x));

                    db.Fingerprints.RemoveRange(fps);
                    db.SaveChanges();
                }
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Returns all language entries, or null on failure.
        /// </summary>
        public List<Language> GetAllLanguages()
        {
            List<Language> languages = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    languages = db.Languages.ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return languages;
        }

        /// <summary>
        /// Merges language entries keyed by Code together with Key. New pairs are inserted,
        /// existing pairs get the incoming Value when it differs, and stored pairs missing from the
        /// list are kept. Errors, including a null list, are logged and not thrown.
        /// </summary>
        public void AddLanguages(List<Language> languages)
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                { 
                    // Lookups use this snapshot taken before the loop, so an entry added during
                    // the loop is not found by later entries; two items with the same Code and Key
                    // in one list are both added.
                    var dbLanguages = db.Languages.ToList();
                    foreach (Language language in languages)
                    {
                        Language dbLang = dbLanguages.Where(x => x.Code == language.Code && x.Key == language.Key).FirstOrDefault();
                        if (dbLang == null)
                        {
                            dbLang = language;
                            db.Languages.Add(dbLang);
                        }
                        else if(dbLang.Value != language.Value)
                        {
                            dbLang.Value = language.Value;
                            db.Languages.AddOrUpdate(dbLang);
                        }
                    }

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Queues a message row, with validation chosen by messageType. EQUIPMENTALERT and EMAIL
        /// only need a subject and can carry an attachment id and a serialized sale in Sale.
        /// RECEIPTEMAIL needs a recipient that passes EmailAddressAttribute, RECEIPTSMS one that
        /// passes PhoneAttribute, and both receipt types put the sale into Body. Returns true only
        /// when a row was saved; a failed check or an exception is logged and gives false.
        /// </summary>
        public bool AddMessage(MessageTypes messageType, string recipient, string subject, string body = "", Sale sale = null, string dataFileGuid = "")
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    switch (messageType)
                    {
                        case MessageTypes.EQUIPMENTALERT:
                            if (!string.IsNullOrEmpty(subject))
                            {
                                Message message = new Message
                                {
                                    MessageType = (int)messageType,
                                    MessageTime = DateTime.Now,
                                    Recipient = recipient,
                                    Subject = subject,
                                    Body = body,
                                };

                                // An empty dataFileGuid leaves Attachments unset rather than
                                // storing an empty string.
                                if (!string.IsNullOrEmpty(dataFileGuid))
                                {
                                    message.Attachments = dataFileGuid;
                                }

                                if (sale != null)
                                {
                                    message.Sale = sale.ToSaleDTO();
                                }

                                db.Messages.Add(message);
                                db.SaveChanges();
                                return true;
                            }
                            else
                            {
                                logger.Error($"{messageType.ToString()} - CreateNew - Unable to create Email with missing subject");
                                return false;
                            }

                        case MessageTypes.EMAIL:
                            if (!string.IsNullOrEmpty(subject))
                            {
                                Message message = new Message
                                {
                                    MessageType = (int)messageType,
                                    MessageTime = DateTime.Now,
                                    Recipient = recipient,
                                    Subject = subject,
                                    Body = body,
                                };

                                if (!string.IsNullOrEmpty(dataFileGuid))
                                {
                                    message.Attachments = dataFileGuid;
                                }

                                if (sale != null)
                                {
                                    message.Sale = sale.ToSaleDTO();
                                }

                                db.Messages.Add(message);
                                db.SaveChanges();
                                return true;
                            }
                            else
                            {
                                logger.Error($"{messageType.ToString()} - CreateNew - Unable to create Email with missing subject");
                                return false;
                            }

                        case MessageTypes.RECEIPTEMAIL:
                            // EmailAddressAttribute.IsValid accepts null, so the IsNullOrEmpty
                            // check is what rejects a missing recipient; PhoneAttribute below
                            // behaves the same way.
                            EmailAddressAttribute email = new EmailAddressAttribute();
                            if (!string.IsNullOrEmpty(recipient) && email.IsValid(recipient))
                            {
                                if (!string.IsNullOrEmpty(subject))
                                {
                                    // A receipt without a sale is still queued, with an empty
                                    // Body.
                                    db.Messages.Add(new Message
                                    {
                                        MessageType = (int)messageType,
                                        MessageTime = DateTime.Now,
                                        Recipient = recipient,
                                        Subject = subject,
                                        Body = sale == null ? string.Empty : sale.ToSaleDTO()
                                    });
                                    
                                    db.SaveChanges();
                                    return true;
                                }
                                else
                                {
                                    logger.Error($"{messageType.ToString()} - CreateNew - Unable to create Email with missing subject");
                                    return false;
                                }
                            }
                            else
                            {
                                logger.Error($"{messageType.ToString()} - CreateNew - Unable to create Email with missing/invalid receipent");
                                return false;
                            }

                        case MessageTypes.RECEIPTSMS:
                            PhoneAttribute phone = new PhoneAttribute();
                            if (!string.IsNullOrEmpty(recipient) && phone.IsValid(recipient))
                            {
                                if (!string.IsNullOrEmpty(subject))
                                {
                                    db.Messages.Add(new Message
                                    {
                                        MessageType = (int)messageType,
                                        MessageTime = DateTime.Now,
                                        Recipient = recipient,
                                        Subject = subject,
                                        Body = sale == null ? string.Empty : sale.ToSaleDTO()
                                    });
                                    
                                    db.SaveChanges();
                                    return true;
                                }
                                else
                                {
                                    logger.Error($"{messageType.ToString()} - CreateNew - Unable to create SMS with missing subject");
                                    return false;
                                }
                            }
                            else
                            {
                                logger.Error($"{messageType.ToString()} - CreateNew - Unable to create SMS with missing/invalid receipent");
                                return false;
                            }
                        // Other message types return false without writing a log entry.
                        default:

                            return false;
                    }
                }
            }
            catch (Exception x)
            {
                // This catch covers both the database save and ToSaleDTO, so a sale that fails to
                // serialize also results in false.
                logger.Error(x, "Email - CreateNew - An unhandled exception has occurred");
                return false;
            }
        }

        /// <summary>
        /// Returns unprocessed EMAIL, RECEIPTEMAIL and RECEIPTSMS messages. EQUIPMENTALERT rows are
        /// left to GetPendingEvents, so the two methods split the unprocessed queue between them.
        /// </summary>
        public List<Message> GetPendingMessages()
        {
            List<Message> messages = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    db.Messages.ToList();
                    List<MessageTypes> messageTypes = new List<MessageTypes> { MessageTypes.EMAIL, MessageTypes.RECEIPTEMAIL, MessageTypes.RECEIPTSMS };
                    // The captured enum list becomes an IN test on the stored integer MessageType,
                    // which the cast compares as an enum.
                    messages = db.Messages.Where(s => s.ProcessedDate == null && messageTypes.Contains((MessageTypes)s.MessageType)).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return messages;
        }

        /// <summary>
        /// Returns only unprocessed EQUIPMENTALERT messages, or null on failure.
        /// </summary>
        public List<Message> GetPendingEvents()
        {
            List<Message> messages = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    db.Messages.ToList();
                   
                    messages = db.Messages.Where(s => s.ProcessedDate == null && (MessageTypes)s.MessageType == MessageTypes.EQUIPMENTALERT).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return messages;
        }

        /// <summary>
        /// Unlike the bill, reload and sale versions, this method reloads the rows by Id in its own
        /// context instead of attaching the caller's objects. The caller's Message instances
        /// therefore keep a null ProcessedDate, and ids that are unknown or already deleted are
        /// skipped without error.
        /// </summary>
        public void MarkPendingMessagesComplete(List<Message> messages)
        {
            if (messages == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // Only the given messages that have no ProcessedDate yet are stamped.
                    var ids = messages.Select(x => x.Id).ToList();
                    var dbMessages = db.Messages.Where(x => x.ProcessedDate == null && ids.Contains(x.Id)).ToList();
                    dbMessages.ForEach(x =>
                    {
                        if (!x.ProcessedDate.HasValue)
                        {
                            // DateTime.Now is read separately for each message, so the messages in
                            // one call can get slightly different timestamps.
                            x.ProcessedDate = DateTime.Now;
                        }
                    });

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region PlanogramSlot

        /// <summary>
        /// A null active returns every slot; true or false returns only the slots with that Active
        /// value. Returns null on failure.
        /// </summary>
        public List<PlanogramSlot> GetPlanogramSlots(bool? active)
        {
            List<PlanogramSlot> planogramSlots = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    if (active != null)
                    {
                        planogramSlots = db.PlanogramSlots.Where(x => x.Active == active).ToList();
                    }
                    else
                    {
                        planogramSlots = db.PlanogramSlots.ToList();
                    }
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return planogramSlots;
        }

        /// <summary>
        /// Returns the first slot with the given number. When active is set, Active must also
        /// match, so a slot stored only with the other Active value gives null.
        /// </summary>
        public PlanogramSlot GetPlanogramSlot(int slotNum, bool? active)
        {
            PlanogramSlot planogramSlots = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    if (active != null)
                    {
                        planogramSlots = db.PlanogramSlots.Where(x => x.Active == active && x.SlotNum == slotNum).FirstOrDefault();
                    }
                    else
                    {
                        planogramSlots = db.PlanogramSlots.Where(x =>  x.SlotNum == slotNum).FirstOrDefault();
                    }
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return planogramSlots;
        }

        /// <summary>
        /// SlotNum 0 is rejected. A new slot inserts the caller's object with Created set. For both
        /// new and existing slots, Par, Active, FillDate and ProductCode are copied and LastUpdated
        /// is set to now.
        /// </summary>
        public void UpsertPlanogramSlot(PlanogramSlot planogramSlot)
        {
            if (planogramSlot == null)
            {
                throw new ArgumentNullException();
            }

            if (planogramSlot.SlotNum == 0)
            {
                throw new ArgumentException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    // GetPlanogramSlot runs in its own context, so an existing slot comes back
                    // untracked and must be attached before its fields are changed.
                    PlanogramSlot fp = GetPlanogramSlot(planogramSlot.SlotNum, planogramSlot.Active);
                    if (fp == null)
                    {
                        fp = planogramSlot;
                        fp.Created = DateTime.Now;
                        db.PlanogramSlots.Add(fp);
                    }
                    else
                    {
                        db.PlanogramSlots.Attach(fp);
                    }
                    // For a new row, fp is planogramSlot itself, so these lines only reassign its
                    // own values and set LastUpdated; for an attached row, they are the tracked
                    // changes that SaveChanges writes.
                    fp.Par = planogramSlot.Par;
                    fp.Active = planogramSlot.Active;
                    fp.FillDate = planogramSlot.FillDate;
                    fp.ProductCode = planogramSlot.ProductCode;
                    fp.LastUpdated= DateTime.Now;
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Attaches the given slots and deletes them with one SaveChanges; database errors are
        /// logged rather than thrown to the caller.
        /// </summary>
        public void RemovePlanogramSlots(List<PlanogramSlot> RemovePlanogramSlot)
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    if (RemovePlanogramSlot == null)
                    {
                        throw new ArgumentNullException();
                    }

                    RemovePlanogramSlot.ForEach(x => db.PlanogramSlots.Attach(x));

                    db.PlanogramSlots.RemoveRange(RemovePlanogramSlot);
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region Products

        /// <summary>
        /// Returns all products, or null on failure.
        /// </summary>
        public List<Product> GetProducts()
        {
            List<Product> products = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    products = db.Products.ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return products;
        }

        /// <summary>
        /// Products are looked up by Code, not by Id; returns the first match, or null when none
        /// matches or the query fails.
        /// </summary>
        public Product GetProduct(string productCode)
        {
            Product product = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    product = db.Products.Where(p => p.Code == productCode).FirstOrDefault();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return product;
        }

        /// <summary>
        /// Deletes the given products. There is no try/catch, so a row that is already gone or
        /// another database error reaches the caller.
        /// </summary>
        public void RemoveProducts(List<Product> products)
        {
            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                if (products == null)
                {
                    throw new ArgumentNullException();
                }

                products.ForEach(x => db.Products.Attach(x));

                db.Products.RemoveRange(products);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Matches products by Code. A missing product starts as a row holding only Code and is
        /// then filled by the same comparisons used for an update. Each field is assigned only when
        /// it differs, so only changed columns are marked modified. Returns the database Id after
        /// the save, or 0 if anything failed.
        /// </summary>
        public int UpsertProduct(Product product)
        {
            if (product == null)
            {
                throw new ArgumentNullException();
            }

            int insertId = 0;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {

                    Product prod = db.Products.Where(p => p.Code == product.Code).FirstOrDefault();
                    if (prod == null)
                    {
                        prod = new Product() { Code = product.Code };
                        db.Products.Add(prod);
                    }

                    if (prod.Name != product.Name)
                    {
                        prod.Name = product.Name;
                    }

                    if (prod.Area != product.Area)
                    {
                        prod.Area = product.Area;
                    }

                    if (prod.Deposit != product.Deposit)
                    {
                        prod.Deposit = product.Deposit;
                    }

                    if (prod.Discount != product.Discount)
                    {
                        prod.Discount = product.Discount;
                    }

                    if (prod.Fee != product.Fee)
                    {
                        prod.Fee = product.Fee;
                    }

                    if (prod.Price != product.Price)
                    {
                        prod.Price = product.Price;
                    }

                    if (prod.TaxRate1 != product.TaxRate1)
                    {
                        prod.TaxRate1 = product.TaxRate1;
                    }

                    if (prod.TaxID1 != product.TaxID1)
                    {
                        prod.TaxID1 = product.TaxID1;
                    }

                    if (prod.TaxRate2 != product.TaxRate2)
                    {
                        prod.TaxRate2 = product.TaxRate2;
                    }

                    if (prod.TaxID2 != product.TaxID2)
                    {
                        prod.TaxID2 = product.TaxID2;
                    }

                    if (prod.TaxRate3 != product.TaxRate3)
                    {
                        prod.TaxRate3 = product.TaxRate3;
                    }

                    if (prod.TaxID3 != product.TaxID3)
                    {
                        prod.TaxID3 = product.TaxID3;
                    }

                    if (prod.TaxRate4 != product.TaxRate4)
                    {
                        prod.TaxRate4 = product.TaxRate4;
                    }

                    if (prod.TaxID4 != product.TaxID4)
                    {
                        prod.TaxID4 = product.TaxID4;
                    }

                    if (prod.HotButton != product.HotButton)
                    {
                        prod.HotButton = product.HotButton;
                    }

                    if (prod.TempLock != product.TempLock)
                    {
                        prod.TempLock = product.TempLock;
                    }

                    // The incoming Barcodes collection is stored as one comma-joined string. For
                    // example, codes 012345 and 678901 become "012345,678901", and null or no
                    // barcodes give an empty string rather than null.
                    string barcodeString = string.Empty;
                    if (product.Barcodes != null && product.Barcodes.Count() > 0)
                    {
                        barcodeString = string.Join(",", product.Barcodes);
                    }

                    if (prod.Barcodes != barcodeString)
                    {
                        prod.Barcodes = barcodeString;
                    }

                    if (prod.Category != product.Category)
                    {
                        prod.Category = product.Category;
                    }

                    if (prod.CategoryCode != product.CategoryCode)
                    {
                        prod.CategoryCode = product.CategoryCode;
                    }

                    db.SaveChanges();

                    // For a new product, the Id is only known here, after SaveChanges has run the
                    // insert.
                    insertId = prod.Id;
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return insertId;
        }

        /// <summary>
        /// Clears TempLock on every product that currently has it set; products that are not locked
        /// are not loaded.
        /// </summary>
        public void ResetTempLocks()
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    db.Products.Where(x => x.TempLock).ToList().ForEach(x => x.TempLock = false);
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Sets TempLock to the given value on every product whose Area is in areaNames. The
        /// Contains call becomes an SQL IN list, so an empty list matches nothing.
        /// </summary>
        public void SetTempLockByAreas(List<string> areaNames, bool locked)
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    var productsTempedByArea = db.Products.Where(x => areaNames.Contains(x.Area)).ToList();
                    productsTempedByArea.ForEach(x => x.TempLock = locked);
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        /// <summary>
        /// Returns true when at least one product in the listed areas is temp-locked. Returns false
        /// when none is, and also when the query fails.
        /// </summary>
        public bool IsTempProbeLocked(List<string> areaNames)
        {
            bool locked = false;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    locked = db.Products.Where(x => areaNames.Contains(x.Area) && x.TempLock).Any();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return locked;
        }

        #endregion

        #region ProductImage

        /// <summary>
        /// Returns all product images with their DataFile loaded, or null if the query fails.
        /// </summary>
        public List<ProductImage> GetProductImages()
        {
            List<ProductImage> ProductImages = null;

            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                try
                {
                    ProductImages = db.ProductImages
                        .Include(x => x.DataFile)
                        .ToList();
                }
                catch (System.Exception x)
                {
                    logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
                }
            }

            return ProductImages;
        }

        /// <summary>
        /// Images are identified by ProductCode together with ImageType; an empty code throws
        /// ArgumentException. Returns the image with its DataFile, or null.
        /// </summary>
        public ProductImage GetProductImage(string productCode, string imageType)
        {
            if (string.IsNullOrEmpty(productCode))
            {
                throw new ArgumentException();
            }

            ProductImage ProductImages = null;
            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                try
                {
                    ProductImages = db.ProductImages
                        .Include(x => x.DataFile)
                        .Where(x => x.ProductCode == productCode && x.ImageType == imageType)
                        .FirstOrDefault();
                }
                catch (System.Exception x)
                {
                    logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
                }
            }
            
            return ProductImages;
        }

        /// <summary>
        /// Deletes each image together with its DataFile. Each file is looked up by DataFileId and
        /// marked deleted, then the images are attached and removed, and one SaveChanges writes all
        /// of it. Images whose file is already missing are still removed, and errors, including a
        /// null list, are logged rather than thrown.
        /// </summary>
        public void RemoveProductImages(List<ProductImage> localToDelete)
        {
            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                try
                {
                    localToDelete.ForEach(x =>
                    {
                        DataFile df = db.DataFiles.Where(y => y.Id == x.DataFileId).FirstOrDefault();
                        if (df != null)
                        {
                            db.DataFiles.Attach(df);
                            db.DataFiles.Remove(df);
                        }
                    });
                    localToDelete.ForEach(x => db.ProductImages.Attach(x));
                    db.ProductImages.RemoveRange(localToDelete);
                    db.SaveChanges();
                } 
                catch (System.Exception x)
                {
                    logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
                }
            }
        }

        /// <summary>
        /// Makes the stored images match the incoming list, keyed by ProductCode and ImageType.
        /// Stored images absent from the list are passed to RemoveProductImages, which works in its
        /// own context. Missing images are inserted, and existing ones take a newer LastUpdated and
        /// any changed MimeType.
        /// </summary>
        public void UpsertProductImages(List<ProductImage> productImages)
        {
            if (productImages == null)
            {
                throw new ArgumentNullException();
            }

            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                try
                {
                    var dbs = db.ProductImages.ToList();
                    // Left outer join from stored to incoming images on the composite key;
                    // anonymous types compare by value, so a stored row with no incoming partner
                    // comes out with g1 null. Example: stored (A, thumb) and (A, full) with
                    // incoming (A, full) gives (A, thumb) to delete.
                    List<ProductImage> localToDelete = dbs
                        .GroupJoin(productImages,
                            p => new { p.ProductCode, p.ImageType },
                            d => new { d.ProductCode, d.ImageType },
                            (p, g) => new { p, g })
                        .SelectMany(d => d.g.DefaultIfEmpty(),
                            (p, g1) => new { p, g1 })
                        .Where(d => d.g1 == null)
                        .Select(d => d.p.p).ToList();

                    if (localToDelete.Any())
                    {
                        RemoveProductImages(localToDelete);
                    }

                    foreach (ProductImage importProduct in productImages)
                    {
                        // This query goes to the database, so an image added earlier in this loop
                        // is not found, and a key repeated in productImages is added twice.
                        ProductImage productImage = db.ProductImages.Where(p => p.ProductCode == importProduct.ProductCode && p.ImageType == importProduct.ImageType).FirstOrDefault();
                        if (productImage == null)
                        {
                            // A new image starts at DateTime.MinValue so that the comparison below
                            // copies the incoming date. DataFileId is set only here, so an
                            // existing image keeps its file id even if the incoming one differs.
                            productImage = new ProductImage() { ProductCode = importProduct.ProductCode, ImageType = importProduct.ImageType, LastUpdated = DateTime.MinValue, DataFileId = importProduct.DataFileId, MimeType = importProduct.MimeType };
                            db.ProductImages.Add(productImage);
                        }

                        // LastUpdated only moves forward; an older incoming date is ignored.
                        if (productImage.LastUpdated < importProduct.LastUpdated)
                        {
                            productImage.LastUpdated = importProduct.LastUpdated;
                        }
                        if (productImage.MimeType != importProduct.MimeType)
                        {
                            productImage.MimeType = importProduct.MimeType;
                        }
                    }
                    db.SaveChanges();
                }
                catch (System.Exception x)
                {
                    logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
                }
            }
        }

        #endregion

        #region Reloads

        /// <summary>
        /// Id 0 means a new reload: the lookup is skipped and the caller's object is inserted, and
        /// its Id is filled in by SaveChanges and returned. A non-zero Id with no stored row is
        /// inserted the same way. Returns 0 on failure.
        /// </summary>
        public int UpsertReload(Reload reload)
        {
            if (reload == null)
            {
                throw new ArgumentNullException();
            }

            int insertId = 0;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    Reload rl = null;
                    if (reload.Id != 0)
                    {
                        rl = db.Reloads.Where(r => r.Id == reload.Id).FirstOrDefault();
                    }

                    if (rl == null)
                    {
                        rl = reload;
                        db.Reloads.Add(rl);
                    }

                    // For an inserted reload, rl is the caller's object, so these assignments
                    // change nothing; for a stored one, they copy every listed field, including
                    // ProcessedDate, even a null value.
                    rl.TransactionDate = reload.TransactionDate;
                    rl.TransactionId = reload.TransactionId;
                    rl.PaymentTransactionId = reload.PaymentTransactionId;
                    rl.PaymentTypeId = reload.PaymentTypeId;
                    rl.ReloadAmount = reload.ReloadAmount;
                    rl.ProcessedDate = reload.ProcessedDate;
                    db.SaveChanges();

                    insertId = rl.Id;
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return insertId;
        }

        /// <summary>
        /// Reloads without a ProcessedDate, or null on failure.
        /// </summary>
        public List<Reload> GetPendingReloads()
        {
            List<Reload> pending = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    pending = db.Reloads.Where(x => x.ProcessedDate == null).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return pending;
        }

        /// <summary>
        /// Same pattern as MarkPendingCollectionsComplete: attach each given reload, then stamp
        /// ProcessedDate only where it is still null.
        /// </summary>
        public void MarkPendingReloadsComplete(List<Reload> reloads)
        {
            if (reloads == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    reloads.ForEach(x =>
                    {
                        // Attach comes first so that the ProcessedDate set next is seen as a
                        // change and saved.
                        db.Reloads.Attach(x);

                        if (!x.ProcessedDate.HasValue)
                        {
                            x.ProcessedDate = DateTime.Now;
                        }
                    });
                    
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region Sales

        /// <summary>
        /// A sale needs at least one item. Id 0, or an Id with no stored row, inserts the caller's
        /// Sale together with its SaleItems as given. A stored sale gets its header fields copied
        /// and its items merged as described below. Returns the sale Id, or 0 on failure.
        /// </summary>
        public int UpsertSale(Sale sale)
        {
            int insertId = 0;

            if (sale == null)
            {
                throw new ArgumentNullException();
            }

            if (sale.SaleItems == null || sale.SaleItems.Count == 0)
            {
                throw new ArgumentException("Sale.SaleItems cannot be empty");
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    Sale s = null;
                    if (sale.Id != 0)
                    {
                        s = db.Sales.Where(x => x.Id == sale.Id).FirstOrDefault();
                    }

                    // Not exists, add
                    if (s == null)
                    {
                        s = sale;
                        db.Sales.Add(s);
                    }

                    s.DepositTotal = sale.DepositTotal;
                    s.DiscountTotal = sale.DiscountTotal;
                    s.ProductTotal = sale.ProductTotal;
                    s.TaxTotal = sale.TaxTotal;
                    s.FeeTotal = sale.FeeTotal;
                    s.GrandTotal = sale.GrandTotal;
                    s.PaymentTypeId = sale.PaymentTypeId;
                    s.TieredPricing = sale.TieredPricing;
                    s.TransactionDate = sale.TransactionDate;
                    s.TransactionId = sale.TransactionId;
                    s.ProcessedDate = sale.ProcessedDate;

                    foreach (SaleItem saleItem in sale.SaleItems)
                    {
                        // A new sale (s is the caller's own object) keeps its lines as given: a
                        // promotion line and a plain line may share a ProductCode.
                        if (s == sale)
                        {
                            break;
                        }
                        // A stored sale's items are matched by ProductCode alone, and the first
                        // item with that code is updated.
                        SaleItem si = s.SaleItems.Where(x => x.ProductCode == saleItem.ProductCode).FirstOrDefault();
                        if (si == null)
                        {
                            // An incoming item whose code is not in the stored sale becomes a new
                            // line; stored lines missing from the incoming sale are kept.
                            si = new SaleItem() { ProductCode = saleItem.ProductCode };

                            s.SaleItems.Add(si);
                        }

                        si.Deposit = saleItem.Deposit;
                        si.Discount = saleItem.Discount;
                        si.Fee = saleItem.Fee;
                        si.Price = saleItem.Price;
                        si.ProductName = saleItem.ProductName;
                        si.Quantity = saleItem.Quantity;
                        si.ScannedBarcode = saleItem.ScannedBarcode;
                        si.Tax1 = saleItem.Tax1;
                        si.Tax2 = saleItem.Tax2;
                        si.Tax3 = saleItem.Tax3;
                        si.Tax4 = saleItem.Tax4;
                        si.TaxRate1 = saleItem.TaxRate1;
                        si.TaxRate2 = saleItem.TaxRate2;
                        si.TaxRate3 = saleItem.TaxRate3;
                        si.TaxRate4 = saleItem.TaxRate4;
                        si.TaxId1 = saleItem.TaxId1;
                        si.TaxId2 = saleItem.TaxId2;
                        si.TaxId3 = saleItem.TaxId3;
                        si.TaxId4 = saleItem.TaxId4;
                    }

                    db.SaveChanges();
                    insertId = s.Id;
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return insertId;
        }

        /// <summary>
        /// Sales without a ProcessedDate, with their items loaded eagerly so they stay readable
        /// after the context is disposed.
        /// </summary>
        public List<Sale> GetAllPendingSales()
        {
            List<Sale> sales = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    sales = db.Sales.Include(x => x.SaleItems)
                        .Where(x => x.ProcessedDate == null)
                        .ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return sales;
        }

        /// <summary>
        /// Every sale with its items, or null on failure.
        /// </summary>
        public List<Sale> AllSales()
        {
            List<Sale> sales = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    sales = db.Sales.Include(x => x.SaleItems)
                        .ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return sales;
        }

        /// <summary>
        /// Returns the latest ProcessedDate of any sale, or the MinValue fallback when no sale has
        /// been processed or the query fails.
        /// </summary>
        public DateTime GetLastSalePostedDate()
        {
            DateTime last = DateTime.MinValue.ToUniversalTime();
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    var dbsOrderedByDate = db.Sales.Where(b =>
                        b.ProcessedDate != null)
                        .OrderByDescending(b => b.ProcessedDate);


                    Sale sale = dbsOrderedByDate.FirstOrDefault();
                    if (sale != null)
                    {
                        last = sale.ProcessedDate.Value;
                    }
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return last;
        }

        /// <summary>
        /// Same attach-then-stamp pattern as the other Mark… methods; sales that already have a
        /// ProcessedDate keep it.
        /// </summary>
        public void MarkPendingSalesComplete(List<Sale> sales)
        {
            if (sales == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    sales.ForEach(x =>
                    {
                        db.Sales.Attach(x);

                        if (!x.ProcessedDate.HasValue)
                        {
                            x.ProcessedDate = DateTime.Now;
                        }
                    });
                    
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Settings are keyed by Name. Returns true when a new setting was added or a differing
        /// Value was replaced, with LastModified set to now in both cases. Returns false when the
        /// value was the same or the call failed, including for a null setting, whose Name lookup
        /// throws inside the try.
        /// </summary>
        public bool UpsertSetting(Setting setting)
        {
            bool update = false;
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    Setting dbSetting = db.Settings.Where(x => x.Name == setting.Name).FirstOrDefault();
                    if (dbSetting == null)
                    {
                        dbSetting = setting;
                        dbSetting.LastModified = DateTime.Now;
                        db.Settings.Add(dbSetting);
                        update = true;
                    }
                    else if (setting.Value != dbSetting.Value)
                    {
                        dbSetting.Value = setting.Value;
                        dbSetting.LastModified = DateTime.Now;
                        update = true;
                    }
                    
                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
            return update;
        }

        /// <summary>
        /// Batch version of UpsertSetting that matches against one snapshot of all settings taken
        /// before the loop. Settings not in the list are left alone, and two entries with the same
        /// new Name in one list are both added.
        /// </summary>
        public bool UpdateSettings(List<Setting> settings)
        {
            bool successful = false;
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    List<Setting> dbSettings = db.Settings.ToList();
                    foreach (Setting setting in settings)
                    {
                        Setting dbSetting = dbSettings.Where(x => x.Name == setting.Name).FirstOrDefault();
                        if (dbSetting == null)
                        {
                            dbSetting = setting;
                            dbSetting.LastModified = DateTime.Now;
                            db.Settings.Add(dbSetting);
                        }
                        else if (setting.Value != dbSetting.Value)
                        {
                            dbSetting.Value = setting.Value;
                            dbSetting.LastModified = DateTime.Now;
                        }
                    }

                     successful = true;

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return successful;
        }

        /// <summary>
        /// Returns every setting, or null on failure.
        /// </summary>
        public List<Setting> GetAllSettings()
        {
            List<Setting> settings = null;


            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    settings = db.Settings.ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return settings;
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Same Id-0-means-new rule as UpsertReload. For a new transaction, rt is the caller's
        /// object, so the comparisons below compare it with itself and change nothing; for a stored
        /// one, each differing field is copied. Returns the Id after saving, or 0 on failure,
        /// including when transaction is null.
        /// </summary>
        public int UpsertTransaction(Transaction transaction)
        {
            int id = 0;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    Transaction rt = null;
                    if (transaction.Id != 0)
                    {
                        rt = db.Transactions.Where(x => x.Id == transaction.Id).FirstOrDefault();
                    }

                    if (rt == null)
                    {
                        rt = transaction;
                        db.Transactions.Add(transaction);
                    }

                    if (rt.TransactionId != transaction.TransactionId)
                    {
                        rt.TransactionId = transaction.TransactionId;
                    }

                    if (rt.TransactionId2 != transaction.TransactionId2)
                    {
                        rt.TransactionId2 = transaction.TransactionId2;
                    }

                    if (rt.TransactionDate != transaction.TransactionDate)
                    {
                        rt.TransactionDate = transaction.TransactionDate;
                    }

                    if (rt.TransactionType != transaction.TransactionType)
                    {
                        rt.TransactionType = transaction.TransactionType;
                    }

                    if (rt.TransactionMethod != transaction.TransactionMethod)
                    {
                        rt.TransactionMethod = transaction.TransactionMethod;
                    }

                    if (rt.CardSwipeData != transaction.CardSwipeData)
                    {
                        rt.CardSwipeData = transaction.CardSwipeData;
                    }

                    if (rt.TransactionData != transaction.TransactionData)
                    {
                        rt.TransactionData = transaction.TransactionData;
                    }

                    if (rt.TransactionResult != transaction.TransactionResult)
                    {
                        rt.TransactionResult = transaction.TransactionResult;
                    }

                    if (rt.SaleData != transaction.SaleData)
                    {
                        rt.SaleData = transaction.SaleData;
                    }

                    if (rt.StoredValueInfo != transaction.StoredValueInfo)
                    {
                        rt.StoredValueInfo = transaction.StoredValueInfo;
                    }

                    if (rt.ReloadAmount != transaction.ReloadAmount)
                    {
                        rt.ReloadAmount = transaction.ReloadAmount;
                    }

                    if (rt.Barcode != transaction.Barcode)
                    {
                        rt.Barcode = transaction.Barcode;
                    }

                    if (rt.Token != transaction.Token)
                    {
                        rt.Token = transaction.Token;
                    }

                    if (rt.ReloadTransactionId != transaction.ReloadTransactionId)
                    {
                        rt.ReloadTransactionId = transaction.ReloadTransactionId;
                    }

                    if (rt.NumberOfAttempts != transaction.NumberOfAttempts)
                    {
                        rt.NumberOfAttempts = transaction.NumberOfAttempts;
                    }

                    if (rt.Offline != transaction.Offline)
                    {
                        rt.Offline = transaction.Offline;
                    }

                    if (rt.InsufficientFunds != transaction.InsufficientFunds)
                    {
                        rt.InsufficientFunds = transaction.InsufficientFunds;
                    }

                    if (rt.LastAttempt != transaction.LastAttempt)
                    {
                        rt.LastAttempt = transaction.LastAttempt;
                    }

                    if (rt.Status != transaction.Status)
                    {
                        rt.Status = transaction.Status;
                    }

                    db.SaveChanges();

                    id = rt.Id;
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return id;
        }

        /// <summary>
        /// Transactions still SUBMITTED or PROCESSING with a TransactionDate before cutoff are set
        /// to FAILURE and returned. Example: with a cutoff of 10:00, a PROCESSING transaction dated
        /// 09:58 becomes FAILURE and one dated 10:01 is left. Returns the changed rows (an empty
        /// list when none match) or null on failure.
        /// </summary>
        public List<Transaction> MarkAbandonedTransactions(DateTime cutoff)
        {
            // Status is stored as the enum name string, so the filter compares against ToString()
            // values, which become an SQL IN list.
            List<string> retryStatusStrings = new List<string>() { TransactionStatus.SUBMITTED.ToString(), TransactionStatus.PROCESSING.ToString() };
            List<Transaction> abandoned = null;
            try
            {
                using (EfDbContext ef = new EfDbContext(this.connectionString))
                {
                    abandoned = ef.Transactions.Where(x => retryStatusStrings.Contains(x.Status) && x.TransactionDate < cutoff).ToList();
                    if (abandoned.Any())
                    {
                        abandoned.ForEach(x => x.Status = TransactionStatus.FAILURE.ToString());
                        ef.SaveChanges();
                    }
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return abandoned;
        }

        /// <summary>
        /// RELOAD transactions paid by CARD that are still SUBMITTED or PROCESSING. Once
        /// MarkAbandonedTransactions sets them to FAILURE, they no longer appear here.
        /// </summary>
        public List<Transaction> GetOfflineCCReloads()
        {
            List<string> retryStatusStrings = new List<string>() { TransactionStatus.SUBMITTED.ToString(), TransactionStatus.PROCESSING.ToString() };
            List<Transaction> reloads = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    reloads = db.Transactions.Where(t =>
                        t.TransactionType == TransactionType.RELOAD.ToString() &&
                        t.TransactionMethod == TransactionMethod.CARD.ToString() &&
                        retryStatusStrings.Contains(t.Status)).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return reloads;
        }

        /// <summary>
        /// Same filter as GetOfflineCCReloads but for CASH reloads.
        /// </summary>
        public List<Transaction> GetOfflineReloads()
        {
            List<string> retryStatusStrings = new List<string>() { TransactionStatus.SUBMITTED.ToString(), TransactionStatus.PROCESSING.ToString() };
            List<Transaction> reloads = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    reloads = db.Transactions.Where(t =>
                        t.TransactionType == TransactionType.RELOAD.ToString() &&
                        t.TransactionMethod == TransactionMethod.CASH.ToString() &&
                        retryStatusStrings.Contains(t.Status)).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return reloads;
        }

        /// <summary>
        /// AUTH_PURCHASE transactions still SUBMITTED or PROCESSING, whatever their
        /// TransactionMethod.
        /// </summary>
        public List<Transaction> GetOfflineSales()
        {
            List<string> retryStatusStrings = new List<string>() { TransactionStatus.SUBMITTED.ToString(), TransactionStatus.PROCESSING.ToString() };
            List<Transaction> sales = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    sales = db.Transactions.Where(t =>
                        t.TransactionType == TransactionType.AUTH_PURCHASE.ToString() &&
                        retryStatusStrings.Contains(t.Status)).ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return sales;
        }

        /// <summary>
        /// Looks the transaction up by its primary Id, not by the ReloadTransactionId field, which
        /// makes it the same lookup as GetTransaction; an Id of 0 throws.
        /// </summary>
        public Transaction GetReloadTransaction(int reloadTransactionId)
        {
            if (reloadTransactionId == 0)
            {
                throw new ArgumentException("TransactionId cannot be null");
            }

            Transaction transaction = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    transaction = db.Transactions.Where(t => t.Id == reloadTransactionId).FirstOrDefault();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return transaction;
        }

        /// <summary>
        /// An Id of 0 throws ArgumentException; otherwise returns the matching transaction, or null
        /// when it is absent or the query fails.
        /// </summary>
        public Transaction GetTransaction(int transactionId)
        {
            if (transactionId == 0)
            {
                throw new ArgumentException("TransactionId cannot be null");
            }

            Transaction transaction = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    transaction = db.Transactions.Where(t => t.Id == transactionId).FirstOrDefault();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return transaction;
        }

        #endregion

        #region Utility

        /// <summary>
        /// Empties six content tables with one raw SQL batch and then runs VACUUM to shrink the
        /// SQLite file. Sales, bills, transactions, settings, messages and the other tables are not
        /// touched.
        /// </summary>
        public void ClearContent()
        {
            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {

                    // Table names come from nameof on the DbSet properties, so each DELETE reaches
                    // the intended table only while the table keeps the same name as its property.
                    var cmd = @"" +
                        $"DELETE FROM {nameof(db.Advertisements)}; " +
                        $"DELETE FROM {nameof(db.DataFiles)}; " +
                        $"DELETE FROM {nameof(db.Products)}; " +
                        $"DELETE FROM {nameof(db.Stats)}; " +
                        $"DELETE FROM {nameof(db.ProductImages)} ; " +
                        $"DELETE FROM {nameof(db.PlanogramSlots)} ; " +
                        $" VACUUM;";

                    // DoNotEnsureTransaction keeps EF from wrapping the batch in a transaction,
                    // because SQLite refuses to run VACUUM inside one.
                    db.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, cmd);
                }
            }
            catch (Exception x)
            {
                logger.Error(x, "An unhandled exception has occurred");
            }
        }

        #endregion

        #region Promos

        /// <summary>
        /// Loads every promotion with its PromotionProducts, included by property name; returns
        /// null on failure.
        /// </summary>
        public List<Promotion> GetPromos()
        {
            List<Promotion> products = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    products = db.Promotions.Include(nameof(Promotion.PromotionProducts)).ToList();
                }
            }
            catch (Exception x)
            {
                logger.Error(x, "An unhandled exception has occurred");
            }

            return products;
        }

        /// <summary>
        /// Deletes the given promotions. Errors are not caught here and reach the caller.
        /// </summary>
        public void RemovePromos(List<Promotion> promos)
        {
            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                if (promos == null)
                {
                    throw new ArgumentNullException();
                }

                foreach (Promotion promo in promos)
                {
                    // Promotions from another context are attached so that RemoveRange can delete them.
                    db.Promotions.Attach(promo);
                }

                db.Promotions.RemoveRange(promos);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Matches promotions by PromotionCode and copies each differing header field. Each
        /// incoming product link that is not found by PromotionId and ProductCode is added to the
        /// context. Returns the promotion Id after saving, or 0 on failure.
        /// </summary>
        public int UpsertPromos(Promotion promotion)
        {
            if (promotion == null)
            {
                throw new ArgumentNullException();
            }

            int insertId = 0;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {

                    Promotion prom = db.Promotions.Where(p => p.PromotionCode == promotion.PromotionCode).FirstOrDefault();
                    if (prom == null)
                    {
                        prom = new Promotion() { PromotionCode = promotion.PromotionCode };
                        db.Promotions.Add(prom);
                    }

                    if (prom.PromotionTypeId != promotion.PromotionTypeId)
                    {
                        prom.PromotionTypeId = promotion.PromotionTypeId;
                    }

                    if (prom.Title != promotion.Title)
                    {
                        prom.Title = promotion.Title;
                    }

                    if (prom.Adjustment != promotion.Adjustment)
                    {
                        prom.Adjustment = promotion.Adjustment;
                    }

                    if (prom.Days != promotion.Days)
                    {
                        prom.Days = promotion.Days;
                    }

                    if (prom.StartTime != promotion.StartTime)
                    {
                        prom.StartTime = promotion.StartTime;
                    }

                    if (prom.EndTime != promotion.EndTime)
                    {
                        prom.EndTime = promotion.EndTime;
                    }

                    if (prom.StartDate != promotion.StartDate)
                    {
                        prom.StartDate = promotion.StartDate;
                    }

                    if (prom.EndDate != promotion.EndDate)
                    {
                        prom.EndDate = promotion.EndDate;
                    }

                    if (prom.LastUpdated != promotion.LastUpdated)
                    {
                        prom.LastUpdated = promotion.LastUpdated;
                    }

                    if (prom.Categories != promotion.Categories)
                    {
                        prom.Categories = promotion.Categories;
                    }

                    if (promotion.PromotionProducts != null)
                    {
                        foreach (PromotionProduct item in promotion.PromotionProducts)
                        {
                            // Uses the PromotionId already set on the incoming item; for a new
                            // promotion, prom has no Id until SaveChanges runs.
                            PromotionProduct prodProm = db.PromotionProducts.Where(p => p.PromotionId == item.PromotionId && p.ProductCode == item.ProductCode).FirstOrDefault();
                            if (prodProm == null)
                            {
                                prodProm = new PromotionProduct();
                                prodProm = item;
                                db.PromotionProducts.Add(prodProm);
                            }
                        }


                        // This compares collection references, not contents; for a stored
                        // promotion, prom's collection is a different object, so it is replaced by
                        // the incoming one.
                        if (prom.PromotionProducts != promotion.PromotionProducts)
                        {
                            prom.PromotionProducts = promotion.PromotionProducts;
                        }
                    }

                    db.SaveChanges();

                    insertId = prom.Id;
                }
            }
            catch (Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return insertId;
        }

        /// <summary>
        /// Deletes the given promotion-product links by attaching and removing them; errors reach
        /// the caller.
        /// </summary>
        public void RemovePromotionProducts(List<PromotionProduct> PromotionProducts)
        {
            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                if (PromotionProducts == null)
                {
                    throw new ArgumentNullException();
                }
                foreach (PromotionProduct promotionProduct in PromotionProducts)
                {
                    // Rows from another context are attached so that RemoveRange can delete them.
                    db.PromotionProducts.Attach(promotionProduct);
                }

                db.PromotionProducts.RemoveRange(PromotionProducts);
                db.SaveChanges();
            }
        }

        #endregion

        #region NetworkUsage

        /// <summary>
        /// Returns all stored network statistics, or null on failure.
        /// </summary>
        public List<Stats> GetNetworkUsage()
        {
            List<Stats> networkUsage = null;

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    networkUsage = db.Stats.ToList();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }

            return networkUsage;
        }

        /// <summary>
        /// Deletes the given statistics, typically the rows returned by GetNetworkUsage. Errors are
        /// not caught and reach the caller.
        /// </summary>
        public void RemoveNetworkUsage(List<Stats> networkUsage)
        {
            if (networkUsage == null)
            {
                throw new ArgumentNullException();
            }
            using (EfDbContext db = new EfDbContext(this.connectionString))
            {
                foreach (Stats stat in networkUsage)
                {
                    db.Stats.Attach(stat);
                }

                db.Stats.RemoveRange(networkUsage);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Adds each stat as a new row without looking for an existing one. All of them are written
        /// by one SaveChanges, so a failure stores none of them and is only logged.
        /// </summary>
        public void UpsertNetworkUsage(List<Stats> networkUsage)
        {
            if (networkUsage == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (EfDbContext db = new EfDbContext(this.connectionString))
                {
                    foreach (Stats stat in networkUsage)
                    {
                        db.Stats.Add(stat);
                    }

                    db.SaveChanges();
                }
            }
            catch (System.Exception x)
            {
                logger.Error(x, CommonValues.UNHANDLED_EXCEPTION_MSG);
            }
        }

        #endregion
    }
}
