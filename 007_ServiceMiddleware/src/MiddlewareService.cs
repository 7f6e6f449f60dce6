/*
 * Runs background polling loops that keep a kiosk's local repository in step with a remote
 * middleware server and push locally queued records up to it. Start picks a mode: with no API key
 * it only polls for provisioning; otherwise it starts one long-running task per job (heartbeat,
 * products, weather, sales, collections, messages, advertisements, reloads, promotions, metadata,
 * network usage). Each loop runs until the shared cts is cancelled and waits its configured
 * interval between passes. Each method that calls the server first looks up its endpoint key in
 * client.ServerErrors and skips the call while a recorded error is less than 12 hours old. Pulled
 * data is written through repository and announced by events, pushed records are marked complete
 * only after the client reports success, and an Unauthorized callback stops every loop for 24
 * hours before restarting.
 */
using DataModel;
using DataModel.Repositories;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.CreditHandler;
using Service.Device;
using Service.TemperatureMonitor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Net.NetworkInformation;

namespace Service.Middleware
{
    /// <summary>
    /// The lifecycle is construct, then Start, then Stop; Start may run again after Stop, since
    /// each Start builds a fresh cancellation source and restarts every worker.
    /// </summary>
    public class MiddlewareService : IMiddlewareService
    {
        #region Constructor

        /// <summary>
        /// Settings, the MAC-derived serial number, the device ID and the MiddlewareClient are all
        /// captured once here, so later changes to configuration reach only an instance built after
        /// the change.
        /// </summary>
        public MiddlewareService(IDeviceService deviceService, ITemperatureMonitorService tempMonitorService, ICreditHandlerService creditHandlerService, IConfigurationService configurationService, IEquipmentRepository repository, int equipmentTypeId)
        {
            this.deviceService = deviceService;
            this.temperatureMonitorService = tempMonitorService;
            this.creditHandlerService = creditHandlerService;
            this.configurationService = configurationService;
            this.repository = repository;
            this.equipmentTypeId = equipmentTypeId;
            // NAME identifies this kiosk on every server call; RunProvision writes a new value for
            // it, which this instance does not reread.
            name = configurationService.GetValue(SettingNames.NAME);
            apiKey = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY);
            uri = configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREURI);
            // The same MAC-based value is sent as both MacAddress and Tag in metadata and as the
            // tag in provisioning requests.
            serialNumber = Common.SerialNumber.GetMacAddress();
            // A value of 0 from deviceService is treated below as "not installed"; the numeric ID
            // is kept as a string for the DTOs.
            long twdId = deviceService.GetTeamViewerId();
            teamViewerId = twdId.ToString();
            // The client is bound to the uri and apiKey read above, so an empty apiKey here stays
            // empty for this instance even after provisioning saves a key.
            client = new MiddlewareClient(uri, apiKey);
            Unauthorized = false;
            // DateTime.MinValue marks each timestamp as "never happened" until its loop first
            // succeeds.
            LastHeartbeat = DateTime.MinValue;
            LastProductUpdate = DateTime.MinValue;
            LastLocationUpdate = DateTime.MinValue;
            LastCollectionPosted = DateTime.MinValue;
            // LastCollection has a private setter and is assigned only here, so it reflects the
            // repository at construction time.
            LastCollection = repository.GetLastCollection();
            LastSalePosted = DateTime.MinValue;
            LastLocationUpdate = DateTime.MinValue;
            LastAdvertisementUpdate = DateTime.MinValue;
            LastConfigurationUpdate = DateTime.MinValue;
            LastPromotionUpdate = DateTime.MinValue;
            // A custom numeric format with zero placeholders grouped in threes, so the logged ID
            // is zero-padded to at least nine digits and split by spaces.
            string twdIdString = twdId == 0 ? "Not Installed" : twdId.ToString("# 000 000 000");
            logger.Info($"{SERVICE_NAME} - " + ($"Equpment Name :{name} Uri :{uri} Userame:{name} API Key Set: {!string.IsNullOrEmpty(apiKey)} SerialNumber :{name} TVID: {twdIdString}"));
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Handler for the client's Unauthorized event: it shuts every worker down, flags the
        /// service, then schedules a single restart 24 hours later.
        /// </summary>
        private void Client_Unauthorized(object sender, EventArgs e)
        {
            logger.Error("MiddlewareClient reports authorization failure, suspending Middleware Service");
            // Stop runs first so it unsubscribes this handler and cancels cts before Unauthorized
            // is set; the loops see the cancellation and exit at their next check or wait.
            Stop();
            Unauthorized = true;
            // The sleeping task holds a thread for the full 24 hours; Start then builds a new cts,
            // clears Unauthorized and resubscribes this handler.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(new TimeSpan(24, 0, 0));
                Start();
            });
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Chooses provisioning-only mode or full mode from apiKey, then starts each worker with an
        /// interval read from configuration, using the second GetValue argument as the default in
        /// seconds.
        /// </summary>
        public void Start()
        {
            logger.Info(SERVICE_NAME + " - Starting Service");
            // A new source per Start matters because every loop reads the cts field on each pass;
            // the previous source stays cancelled after Stop.
            cts = new System.Threading.CancellationTokenSource();
            Unauthorized = false;
            // Stop removes this subscription, so repeated Stop/Start cycles leave exactly one
            // handler attached.
            client.Unauthorized += Client_Unauthorized;
            // Cached so RunUpdateMetadata and UpdateMetadata can tell whether a real thermal
            // sensor board is present; UpdateProducts refreshes it.
            sensorBoard = deviceService.GetDevice<ISensorBoard>();
            // No key means the kiosk has not been provisioned yet, so only the provisioning loop
            // runs and none of the data-sync workers start.
            if (string.IsNullOrEmpty(apiKey))
            {
                // Default 900 seconds, so an unprovisioned kiosk asks for provisioning every 15
                // minutes.
                StartMiddlewareWorker("Provisioning", provisioningWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREPROVISIONING, 900), RunProvision);
            }
            else
            {
                // Default 150 seconds gives a heartbeat every two and a half minutes; any
                // configured value of 0 disables that worker.
                StartMiddlewareWorker("Heartbeat", heartbeatsWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDHEARTBEAT, 150), RunHeartbeat);
                StartMiddlewareWorker("Update Products", updateProductsWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPRODUCTS, 3600), RunUpdateProducts);
                StartMiddlewareWorker("Update Weather", updateWeatherWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATELOCATION, 1800), RunUpdateWeather);
                StartMiddlewareWorker("Post Sales", salesWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDSALES, 120), RunSales);
                StartMiddlewareWorker("Post Collections", collectionsWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDCOLLECTIONS, 120), RunPostCollections);
                StartMiddlewareWorker("Post Messages", alertsWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDMESSAGES, 120), RunPostMessages);
                StartMiddlewareWorker("Update Advertisements", updateAdvertisementWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEADVERTISEMENTS, 3600), RunUpdateUpdateAdvertisements);
                StartMiddlewareWorker("Post Reloads", reloadsWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWARESENDRELOADS, 120), RunReloads);
                StartMiddlewareWorker("Update Promotions", updatePromotionsWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATEPROMOTIONS, 1800), RunUpdatePromotions);
                // The metadata interval is fixed at 600 seconds rather than read from
                // configuration.
                StartMiddlewareWorker("Update Metadata", updateMetadataWorker, 600, RunUpdateMetadata);
                StartMiddlewareWorker("Update NetworkUsage", updateNetworkUsageWorker, configurationService.GetValue(SettingNames.MIDDLEWARE_MIDDLEWAREUPDATENETWORKUSAGE, 600), RunUpdateNetworkUsage);
            }
            // Raised as soon as the tasks are scheduled; it does not wait for any worker to
            // complete a pass.
            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Requires a prior Start, because cts is only created there; cancelling also wakes every
        /// loop blocked in WaitOne so they exit promptly.
        /// </summary>
        public void Stop()
        {
            client.Unauthorized -= Client_Unauthorized;
            logger.Info(SERVICE_NAME + " - Stopping Service");
            cts.Cancel();
        }

        /// <summary>
        /// Launches one polling loop on its own task; interval is in seconds and action is one of
        /// the Run* methods, which loops until cts is cancelled.
        /// </summary>
        private void StartMiddlewareWorker(string name, Task task, int interval, Action<TimeSpan> action)
        {
            // Zero is the switch-off value: the worker is never started and a warning is logged
            // instead.
            if (interval != 0)
            {
                logger.Info($"{SERVICE_NAME} - Starting {name} Interval ({interval} Seconds) from Configuration file");
                // LongRunning on the default scheduler gives the loop a dedicated thread, which
                // suits a body that blocks for most of its life; the token only stops the task
                // from starting if cancellation came first.
                task = Task.Factory.StartNew(() =>
                {
                    // The integer becomes seconds, so a setting of 3600 yields a one-hour TimeSpan
                    // between passes.
                    action.Invoke(new TimeSpan(0, 0, interval));
                }, cts.Token, TaskCreationOptions.LongRunning, scheduler);
            }
            else
            {
                logger.Warn($"{SERVICE_NAME} - Disabling {name} - Interval set to 0");
            }
        }

        /// <summary>
        /// Each pass sends the kiosk heartbeat, acts on any command in the reply, then sends a
        /// separate heartbeat for an online UPT1000 card terminal, all gated on the GET_HEARTBEAT
        /// error entry.
        /// </summary>
        public void RunHeartbeat(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                // When no error is recorded for this key, FirstOrDefault yields a default
                // KeyValuePair whose Key is null, which the next test treats as "no block".
                var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_HEARTBEAT).FirstOrDefault();

                // An error stamped at 08:00 blocks calls until 20:00; a pass at 19:59 skips the
                // server, a pass at 20:01 goes ahead.
                if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                {
                    string responseBody;
                    // The kiosk heartbeat uses the kiosk name and an empty fourth argument, and
                    // hands back the server's response body for command handling.
                    if (!client.Heartbeat(httpClient, name, out responseBody, ""))
                    {
                        logger.Error("Middleware Service - PostHeartbeat - Error encountered Sending Heartbeat to Kiosk Middleware");
                    }
                    else
                    {
                        // An empty body simply means no command was sent.
                        if (!string.IsNullOrEmpty(responseBody))
                        {
                            logger.Info("Heartbeat contained payload: " + responseBody);
                            try
                            {
                                // The body must be a JSON object whose values are all strings, for
                                // example {"Command":"SoftReboot"}; anything else throws and is
                                // caught below.
                                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(responseBody);
                                if (response.ContainsKey("Command"))
                                {

                                    // Reboot commands only raise events for subscribers to act on;
                                    // unknown command strings are logged and otherwise ignored.
                                    switch (response["Command"])
                                    {
                                        case "HardReboot":
                                            Reboot?.Invoke(this, EventArgs.Empty);
                                            break;
                                        case "SoftReboot":
                                            SoftReboot?.Invoke(this, EventArgs.Empty);
                                            break;
                                        // DataSync runs the four pulls synchronously on the
                                        // heartbeat thread, so the next heartbeat waits for them;
                                        // their return values are discarded and ProductUpdate is
                                        // not raised here.
                                        case "DataSync":
                                            UpdateProducts();
                                            UpdateAdvertisements();
                                            UpdateMetadata();
                                            UpdateWeather();
                                            break;
                                        // Reboots whichever payment devices are present, as
                                        // resolved in RebootTerminal.
                                        case "ResetTerminal":
                                            RebootTerminal();
                                            break;
                                        default:
                                            logger.Error("Unknown command " + response["Command"] + " received");
                                            break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A payload that fails to parse or dispatch is logged here, yet
                                // the heartbeat still counts as sent and LastHeartbeat is updated
                                // below.
                                logger.Error(ex, "An unhandled exception occurred while attempting to process Heartbeat Command");
                            }
                        }
                        logger.Info(SERVICE_NAME + " - PostHeartbeat - Successfully sent Heartbeat to Middleware");
                        // Set only on a successful send, so MinValue or a stale time shows that
                        // heartbeats are failing.
                        LastHeartbeat = DateTime.Now;
                    }

                    // The pattern match needs the terminal device to be a UPT1000 that is not
                    // offline; it is attempted even when the kiosk heartbeat above failed.
                    if (deviceService.GetDevice<ICastlesTerminal>() is UPT1000 terminal && !terminal.Offline)
                    {
                        if (!client.Heartbeat(httpClient, terminal.SerialNumber, terminal.IpAddress))
                        {
                            logger.Error(SERVICE_NAME + " - PostHeartbeat - Error encountered Sending Heartbeat to Kiosk Middleware");
                        }
                        else
                        {
                            logger.Info(SERVICE_NAME + " - PostHeartbeat - Successfully sent Heartbeat to Middleware");
                        }
                    }
                }

                // Waits the interval but returns at once when cts is cancelled, which lets Stop
                // end the loop without waiting out a long interval.
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Each device check is independent: a CastlesPay credit client and an IngenicoUC285 reader
        /// are both rebooted if both are present, and nothing happens if neither is.
        /// </summary>
        public void RebootTerminal()
        {
            if (creditHandlerService.Client is CastlesPay client)
            {
                client.RebootTerminal();
            }

            var cardReader = deviceService.GetDevice<IMagneticStripeReader>();
            if (cardReader is IngenicoUC285 ingenicoUC285unit)
            {
                ingenicoUC285unit.RebootTerminal();
            }
        }

        /// <summary>
        /// Keeps sending metadata each interval; once a send succeeds and there is no real sensor
        /// board, the loop ends for good because metadataSent is never reset.
        /// </summary>
        public void RunUpdateMetadata(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested && !metadataSent)
            {
                if (!UpdateMetadata())
                {
                    logger.Error(SERVICE_NAME + " - PostMetadata - Error encountered Sending metadata to Middleware");
                }
                else
                {
                    logger.Info(SERVICE_NAME + " - PostMetadata - Successfully sent metadata to Middleware");
                    // With a real board the loop continues so temperature readings keep flowing; a
                    // null board or MockSensorBoard means the metadata never changes, so one
                    // success is enough.
                    if (sensorBoard == null || sensorBoard is MockSensorBoard)
                    {
                        metadataSent = true;
                        logger.Info(SERVICE_NAME + " - PostMetadata - No thermal probe present, exiting worker task");
                    }
                }
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Builds and posts the metadata DTO and returns whether the client reported success; any
        /// exception is logged and reported as false.
        /// </summary>
        public bool UpdateMetadata()
        {
            // This local hides the field of the same name, so setting it here does not affect
            // RunUpdateMetadata's exit condition.
            bool metadataSent = false;
            try
            {
                // Sends the device ID, the MAC-derived serial number (twice) and the entry
                // assembly's file version, falling back to an empty string when the version is
                // null.
                MetadataDTO metadata = new MetadataDTO
                {
                    TeamViewerId = teamViewerId,
                    MacAddress = serialNumber,
                    Tag = serialNumber,
                    Version = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttribute<System.Reflection.AssemblyFileVersionAttribute>().Version ?? ""
                };

                // Temperatures are serialized to a JSON string and only attached when a non-mock
                // board is present.
                if (sensorBoard != null && !(sensorBoard is MockSensorBoard))
                {
                    metadata.Temperatures = Newtonsoft.Json.JsonConvert.SerializeObject(temperatureMonitorService.GetTemperatures());
                }

                metadataSent = client.MetadataUpdate(httpClient, name, metadata);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred");
            }

            return metadataSent;
        }

        /// <summary>
        /// Posts a provisioning request every interval until cancelled, recording the activation
        /// code and, once the server issues an API key, saving credentials and asking for a soft
        /// reboot.
        /// </summary>
        public void RunProvision(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                ProvisionRequestDTO request = new ProvisionRequestDTO();
                // The request identifies the kiosk by equipment type, device ID and MAC-derived
                // tag.
                request.equipmentTypeId = equipmentTypeId;
                request.teamViewerId = teamViewerId;
                request.tag = serialNumber;
                var serverAccessError = client.ServerErrors.Where(x => x.Key == client.POST_PROVISION).FirstOrDefault();

                if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                {
                    // A null response means the request failed and is logged; a non-null response
                    // without a key still updates ActivationCode.
                    var response = client.PostProvision(httpClient, request);
                    if (response != null)
                    {
                        // Exposed so other parts of the program can read the latest code; it is
                        // overwritten on every response.
                        ActivationCode = response.activationCode;
                        // Saving the key and name does not change this instance's client or name,
                        // so the SoftReboot event is what lets a new instance pick them up.
                        if (!string.IsNullOrEmpty(response.apiKey))
                        {
                            configurationService.SaveToDB(SettingNames.MIDDLEWARE_MIDDLEWAREAPIKEY, response.apiKey, true, false);
                            configurationService.SaveToDB(SettingNames.NAME, response.name, true, false);
                            SoftReboot?.Invoke(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        logger.Error(SERVICE_NAME + " - PostProvision - Error encountered getting provisioning from Middleware");
                    }
                }

                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Order matters: UpdatePlanograms only stores slots whose product already exists locally,
        /// and UpdateProductImages filters on the stored slots, so products are pulled first.
        /// </summary>
        public void RunUpdateProducts(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                UpdateProducts();
                UpdatePlanograms();
                UpdateProductImages();
                UpdateDisplayograms();
                // Raised after all four pulls have run, even if some were skipped by the error
                // gate or failed inside their own try blocks.
                ProductUpdate?.Invoke(this, EventArgs.Empty);
                LastProductUpdate = DateTime.Now;
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Pulls the product list, narrows it to products used by local or server planogram slots,
        /// replaces local products to match and returns the products written; the result is empty
        /// when the gate blocks the call or an exception occurs before any upsert.
        /// </summary>
        public List<Product> UpdateProducts()
        {
            List<Product> localProducts = null;
            List<Product> UpdatedProducts = new List<Product>();
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_PRODUCTS).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    var products = client.GetProducts(httpClient, name);
                    localProducts = repository.GetProducts();
                    // Both visible and inactive slots count, so products staged for a pending slot
                    // change are kept too.
                    var visiblePlanograms = repository.GetPlanogramSlots(true);
                    var inactivePlanograms = repository.GetPlanogramSlots(false);
                    List<PlanogramSlot> currentPlanograms = new List<PlanogramSlot>();
                    if (inactivePlanograms.Count > 0)
                    {
                        currentPlanograms.AddRange(inactivePlanograms);
                    }
                    if (visiblePlanograms.Count > 0)
                    {
                        currentPlanograms.AddRange(visiblePlanograms);
                    }

                    List<ProductDTO> allProducts = new List<ProductDTO>();

                    // Products referenced by any local slot are kept, matched on ProductCode
                    // against the server product Code.
                    if (currentPlanograms.Count > 0)
                    {
                        var matchingProducts = products.Where(x => currentPlanograms.Any(y => y.ProductCode == x.Code)).ToList();
                        allProducts.AddRange(matchingProducts);
                    }
                    // Products referenced by the server's own planogram are added as well; a code
                    // in both sets is added twice and therefore upserted twice.
                    var planogram = client.GetPlanograms(httpClient, name);
                    if (planogram.Count > 0)
                    {
                        var matchingProducts = products.Where(x => planogram.Any(y => y.ProductCode == x.Code)).ToList();
                        allProducts.AddRange(matchingProducts);
                    }
                    // Only when at least one product matched does the filtered list replace the
                    // full server list; otherwise every server product is stored.
                    if (allProducts.Count > 0)
                    {
                        // Deletes local products whose codes appear in the full server list so
                        // they are recreated fresh below; local 1,2,3 with server 2,3,4 removes 2
                        // and 3 here.
                        var ProductsToRemove = localProducts.Where(x => products.Select(y => y.Code).ToList().Contains(x.Code)).ToList();
                        repository.RemoveProducts(ProductsToRemove);
                        products = allProducts;
                    }
                    if (products != null)
                    {
                        logger.Info($"{SERVICE_NAME} - GetProducts - There are {products.Count} Products returned from Middleware");
                        if (products.Any())
                        {
                            // Removes local products that are not in the final list, so the table
                            // ends up holding exactly the products being upserted.
                            var ProductsToRemove = localProducts.Where(x => !products.Select(y => y.Code).ToList().Contains(x.Code)).ToList();
                            repository.RemoveProducts(ProductsToRemove);

                            // Each product is rebuilt from the DTO rather than patched, so any
                            // local-only field on an existing row is not carried over.
                            foreach (var p in products)
                            {
                                var localProduct = new Product
                                {
                                    Code = p.Code,
                                    Cost = p.Cost,
                                    Name = p.Name,
                                    Area = p.Area,
                                    Deposit = p.Deposit,
                                    Discount = p.Discount,
                                    Fee = p.Fee,
                                    Price = p.Price,
                                    TaxRate1 = p.TaxRate1,
                                    TaxRate2 = p.TaxRate2,
                                    TaxRate3 = p.TaxRate3,
                                    TaxRate4 = p.TaxRate4,
                                    TaxID1 = p.TaxID1,
                                    TaxID2 = p.TaxID2,
                                    TaxID3 = p.TaxID3,
                                    TaxID4 = p.TaxID4,
                                    TaxName1 = p.TaxName1,
                                    TaxName2 = p.TaxName2,
                                    TaxName3 = p.TaxName3,
                                    TaxName4 = p.TaxName4,
                                    HotButton = p.HotButton,
                                    CategoryCode = p.CategoryCode,
                                    Category = p.Category
                                };
                                // Barcodes are stored as one comma-joined string, so ["111","222"]
                                // becomes "111,222" and a null or empty list becomes an empty
                                // string.
                                string barcodeList = string.Empty;

                                if (p.Barcodes != null && p.Barcodes.Any())
                                {
                                    barcodeList = string.Join(",", p.Barcodes);
                                }

                                if (localProduct.Barcodes != barcodeList)
                                {
                                    localProduct.Barcodes = barcodeList;
                                }

                                UpdatedProducts.Add(localProduct);
                                repository.UpsertProduct(localProduct);
                            }
                        }
                        else
                        {
                            // An empty server list clears every local product.
                            repository.RemoveProducts(localProducts);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService - RunUpdateProducts: An unhandled error has occurred");
                }
            }
            // Runs whether or not the gate allowed the pull; a real sensor board starts the
            // lockout check, which relies on the injected service being a
            // TemperatureMonitorService for the cast to succeed.
            sensorBoard = deviceService.GetDevice<ISensorBoard>();
            if (sensorBoard != null && !(sensorBoard is MockSensorBoard))
            {
                (temperatureMonitorService as TemperatureMonitorService).StartCheckLockout();
            }

            // Returned to callers such as the DataSync command, which ignores it.
            return UpdatedProducts;
        }

        /// <summary>
        /// Reconciles server planogram slots with local ones by staging changes as inactive
        /// (hidden) slots rather than overwriting visible ones, and returns the slots it wrote.
        /// </summary>
        public List<PlanogramSlot> UpdatePlanograms()
        {
            List<PlanogramSlot> updatedPlanograms = new List<PlanogramSlot>();
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_PLANOGRAMS).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    List<PlanogramSlotDTO> Planograms = client.GetPlanograms(httpClient, name);
                    // Captured before the loop so slots still visible but absent from the import
                    // can be found afterwards.
                    var previousVisibleSlots = repository.GetPlanogramSlots(true);
                    // A null or empty import leaves local slots untouched.
                    if (Planograms != null && Planograms.Any())
                    {
                        var products = client.GetProducts(httpClient, name);
                        logger.Info($"{SERVICE_NAME} - GetPlanogram - There are {Planograms.Count} planogram slots returned from Middleware");
                        foreach (var importPlanogramSlot in Planograms)
                        {
                            var visibleSlot = repository.GetPlanogramSlot(importPlanogramSlot.SlotNum, true);
                            var hiddenSlot = repository.GetPlanogramSlot(importPlanogramSlot.SlotNum, false);
                            // A slot whose product code is unknown locally is skipped entirely,
                            // and its visible slot is later treated as dropped.
                            var product = repository.GetProduct(importPlanogramSlot.ProductCode);
                            if (product != null)
                            {
                                // A slot number with neither a visible nor a hidden record gets a
                                // new inactive slot, so new slots also start out staged.
                                if (visibleSlot == null)
                                {
                                    if (hiddenSlot == null)
                                    {
                                        var newInactiveSlot = new PlanogramSlot
                                        {
                                            Active = false,
                                            SlotNum = importPlanogramSlot.SlotNum,
                                            Par = importPlanogramSlot.Par,
                                            FillDate = DateTime.Now,
                                            ProductCode = product.Code
                                        };
                                        repository.UpsertPlanogramSlot(newInactiveSlot);
                                        updatedPlanograms.Add(newInactiveSlot);
                                    }
                                }
                                else if (visibleSlot.ProductCode != product.Code || visibleSlot.Par != importPlanogramSlot.Par)
                                {
                                    if (visibleSlot.Active && hiddenSlot == null)
                                    {
                                        PlanogramSlot newInactiveSlot = new PlanogramSlot
                                        {
                                            Active = false,
                                            SlotNum = importPlanogramSlot.SlotNum,
                                            Par = importPlanogramSlot.Par,
                                            FillDate = DateTime.Now,
                                            ProductCode = product.Code
                                        };
                                        repository.UpsertPlanogramSlot(newInactiveSlot);
                                        updatedPlanograms.Add(newInactiveSlot);
                                    }
                                }
                                else
                                {
                                    // An unchanged slot is only touched with a UTC LastUpdated,
                                    // while staged slots get a local-time FillDate.
                                    visibleSlot.LastUpdated = DateTime.UtcNow;
                                    repository.UpsertPlanogramSlot(visibleSlot);
                                    updatedPlanograms.Add(visibleSlot);
                                }
                                // Removing the slot from previousVisibleSlots marks it as still
                                // present on the server, so the loop below will not blank it.
                                var prevVisibleSlot = previousVisibleSlots.Where(x => x.SlotNum == importPlanogramSlot.SlotNum).FirstOrDefault();
                                previousVisibleSlots.Remove(prevVisibleSlot);
                                updatedPlanograms.Remove(prevVisibleSlot);
                            }
                        }
                        // Example: visible slots 1, 2 and 3 with an import of 1 (unchanged) and 2
                        // (new product) touches 1, stages 2, and stages 3 with an empty product
                        // code because it was dropped.
                        foreach (var prevVisibleSlot in previousVisibleSlots)
                        {
                            var checkForHiddenVersion = repository.GetPlanogramSlot(prevVisibleSlot.SlotNum, false);
                            // A slot that already has a hidden record keeps it instead of getting
                            // an empty one.
                            if (checkForHiddenVersion == null)
                            {
                                var newInactiveSlot = new PlanogramSlot
                                {
                                    Active = false,
                                    SlotNum = prevVisibleSlot.SlotNum,
                                    Par = prevVisibleSlot.Par,
                                    FillDate = DateTime.Now,
                                    ProductCode = string.Empty
                                };
                                repository.UpsertPlanogramSlot(newInactiveSlot);
                                updatedPlanograms.Add(newInactiveSlot);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService - RunUpdatePlanograms: An unhandled error has occurred");
                }
            }

            return updatedPlanograms;
        }

        /// <summary>
        /// Pulls displayograms with their selections, stores them in one UpsertDisplayograms call
        /// and returns them; returns null when the gate blocks, the server returns null or an
        /// exception is thrown.
        /// </summary>
        public List<Displayogram> UpdateDisplayograms()
        {
            List<Displayogram> displayograms = null;
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_DISPLAYOGRAMS).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    var importDisplayograms = client.GetDisplayograms(httpClient, name);
                    if (importDisplayograms != null)
                    {
                        logger.Info($"There are {importDisplayograms.Count} displayograms returned from Middleware");
                        displayograms = new List<Displayogram>();
                        foreach (var importDisplayogram in importDisplayograms)
                        {
                            Displayogram newDisplayogram = new Displayogram
                            {
                                Days = importDisplayogram.Days,
                                Default = importDisplayogram.Default,
                                EndTime = importDisplayogram.EndTime,
                                Selections = new List<DisplayogramSelection>(),
                                StartTime = importDisplayogram.StartTime,
                            };
                            // Each imported displayogram must carry a Selections list; the copies
                            // keep row, position, product code and alternate name.
                            foreach (var importDisplayogramSelection in importDisplayogram.Selections)
                            {
                                newDisplayogram.Selections.Add(new DataModel.DisplayogramSelection
                                {
                                    AlternateName = importDisplayogramSelection.AlternateName,
                                    Position = importDisplayogramSelection.Position,
                                    ProductCode = importDisplayogramSelection.ProductCode,
                                    Row = importDisplayogramSelection.Row
                                });
                            }
                            displayograms.Add(newDisplayogram);
                        }
                        repository.UpsertDisplayograms(displayograms);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, Common.CommonValues.UNHANDLED_EXCEPTION_MSG);
                }
            }

            return displayograms;
        }

        /// <summary>
        /// Pulls image metadata, keeps images for products used by local or server slots, downloads
        /// image data that is newer or missing locally, and saves the records in one call; returns
        /// null when nothing was processed.
        /// </summary>
        public List<ProductImage> UpdateProductImages()
        {
            List<DataModel.ProductImage> updatedProductImages = null;
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_PRODUCT_IMAGES).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    List<ProductImageDTO> productImageDTOs = client.GetProductImages(httpClient, name);
                    var visiblePlanograms = repository.GetPlanogramSlots(true);
                    var inactivePlanograms = repository.GetPlanogramSlots(false);
                    List<PlanogramSlot> currentPlanograms = new List<PlanogramSlot>();
                    if (inactivePlanograms.Count > 0)
                    {
                        currentPlanograms.AddRange(inactivePlanograms);
                    }
                    if (visiblePlanograms.Count > 0)
                    {
                        currentPlanograms.AddRange(visiblePlanograms);
                    }

                    List<ProductImageDTO> allProductImages = new List<ProductImageDTO>();

                    // Same filtering as UpdateProducts, matched on ProductCode; if nothing
                    // matches, every image from the server is processed.
                    if (currentPlanograms.Count > 0)
                    {
                        var matchingImages = productImageDTOs.Where(x => currentPlanograms.Any(y => y.ProductCode == x.ProductCode)).ToList();
                        allProductImages.AddRange(matchingImages);
                    }
                    var planogram = client.GetPlanograms(httpClient, name);
                    if (planogram.Count > 0)
                    {
                        var matchingImages = productImageDTOs.Where(x => planogram.Any(y => y.ProductCode == x.ProductCode)).ToList();
                        allProductImages.AddRange(matchingImages);
                    }
                    if (allProductImages.Count > 0)
                    {
                        productImageDTOs = allProductImages;
                    }
                    if (productImageDTOs != null)
                    {
                        logger.Info($"{SERVICE_NAME} - GetProductImages - There are {productImageDTOs.Count} ProductImages returned from Middleware");
                        updatedProductImages = new List<DataModel.ProductImage>();
                        foreach (var importProductImage in productImageDTOs)
                        {
                            // Images whose type is not a member of ImageTypes are logged and
                            // skipped; the local lookup uses the parsed enum's name.
                            if (Enum.TryParse(importProductImage.ImageType, out ImageTypes productImageType))
                            {
                                var localProductImage = repository.GetProductImage(importProductImage.ProductCode, productImageType.ToString());
                                // Both new and existing records go into updatedProductImages, so
                                // every valid image is written back by the final upsert.
                                if (localProductImage == null)
                                {
                                    localProductImage = new DataModel.ProductImage
                                    {
                                        ProductCode = importProductImage.ProductCode,
                                        ImageType = importProductImage.ImageType,
                                        MimeType = importProductImage.MimeType,
                                        LastUpdated = importProductImage.LastUpdated,
                                    };
                                    updatedProductImages.Add(localProductImage);
                                }
                                else
                                {
                                    updatedProductImages.Add(localProductImage);
                                }

                                // Downloads when the server copy is newer or no data is stored;
                                // local 10:00 against server 11:00 downloads, equal times with
                                // data present do not.
                                if (importProductImage.LastUpdated > localProductImage.LastUpdated || localProductImage.DataFile == null)
                                {
                                    var importProductDataFile = client.GetProductImage(httpClient, name, importProductImage.ProductCode, importProductImage.ImageType);
                                    if (importProductDataFile != null)
                                    {
                                        // Each download gets a fresh data file ID, and LastUpdated
                                        // advances only when the download succeeded, so a missing
                                        // file is retried next pass.
                                        localProductImage.DataFileId = Guid.NewGuid().ToString();
                                        localProductImage.LastUpdated = importProductImage.LastUpdated;
                                        repository.UpsertDataFile(new DataFile
                                        {
                                            Data = importProductDataFile.Data,
                                            Id = localProductImage.DataFileId
                                        });
                                    }
                                    else
                                    {
                                        logger.Warn($"Middleware Service Missing ProductDataFile on middleware server for Product Code {localProductImage.ProductCode}");
                                    }
                                }
                            }
                            else
                            {
                                logger.Warn($"Middleware Service Invalid image type {importProductImage.ImageType}");
                            }
                        }
                        // Saves every processed image record, including ones whose download was
                        // skipped.
                        repository.UpsertProductImages(updatedProductImages);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService - RunUpdateProductImages: An unhandled error has occurred");
                }
            }

            return updatedProductImages;
        }

        /// <summary>
        /// Only marks pending collections as collected in the repository; nothing is sent to the
        /// server here, as RunPostCollections does that later.
        /// </summary>
        public void PostCollection()
        {
            try
            {
                repository.MarkPendingCollectionsCollected();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Middleware Service DoCollection - An unhandled error has occurred");
            }
        }

        /// <summary>
        /// Each pass sends pending sales in batches of ten and marks a batch complete only after
        /// the server accepts it, so failed batches are retried on the next pass.
        /// </summary>
        public void RunSales(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    List<DataModel.Sale> pendingSales = repository.GetAllPendingSales();
                    List<DataModel.Sale> loopList = new List<DataModel.Sale>();
                    // The batch count comes from loopCount * 10 < Count, so 23 pending sales give
                    // batches of 10, 10 and 3, and zero sales give none.
                    for (int loopCount = 0; loopCount * 10 < pendingSales.Count; loopCount++)
                    {
                        loopList = pendingSales.Skip(loopCount * 10).Take(10).ToList();
                        if (loopList.Any())
                        {
                            // Set when a batch is built, before the gate check or the post, so it
                            // records an attempt rather than a success.
                            LastSalePosted = DateTime.Now;
                            // DateTimeOffset(DateTime) uses the value's Kind, treating Local and
                            // Unspecified times as local time.
                            var saleDtos = loopList.Select(x => new SaleDTO
                            {
                                TransactionDateOffset = new DateTimeOffset(x.TransactionDate),
                                TransactionId = x.TransactionId,
                                TieredPricing = x.TieredPricing,
                                PaymentTypeId = (int)x.PaymentTypeId,
                                GrandTotal = x.GrandTotal,
                                SaleItems = x.SaleItems.Select(y => new SaleItemDTO
                                {
                                    PromotionId = y.PromotionId,
                                    Deposit = y.Deposit,
                                    Discount = y.Discount,
                                    Fee = y.Fee,
                                    Price = y.Price,
                                    ProductCode = y.ProductCode,
                                    ProductName = y.ProductName,
                                    Quantity = y.Quantity,
                                    Tax1 = y.Tax1,
                                    TaxRate1 = y.TaxRate1,
                                    TaxID1 = y.TaxId1,
                                    Tax2 = y.Tax2,
                                    TaxRate2 = y.TaxRate2,
                                    TaxID2 = y.TaxId2,
                                    Tax3 = y.Tax3,
                                    TaxRate3 = y.TaxRate3,
                                    TaxID3 = y.TaxId3,
                                    Tax4 = y.Tax4,
                                    TaxRate4 = y.TaxRate4,
                                    TaxID4 = y.TaxId4,
                                    ScannedBarcode = y.ScannedBarcode
                                }).ToList()
                            }).ToList();

                            // The gate is checked per batch, so a server error recorded mid-pass
                            // blocks the remaining batches in the same pass.
                            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.POST_SALES).FirstOrDefault();

                            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                            {
                                if (client.PostSales(httpClient, name, saleDtos))
                                {
                                    repository.MarkPendingSalesComplete(loopList);
                                    logger.Info($"MiddlewareService - Successfully Sent {saleDtos.Count} Sales records up to Middleware");
                                }
                                else
                                {
                                    logger.Warn($"MiddlewareService - Error encountered Sending {saleDtos.Count} Sales records to Middleware");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception abandons the remaining batches for this pass; completed batches
                    // stay marked.
                    logger.Error(ex, "MiddlewareService - RunSales: An unhandled exception has occured");
                }
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Same batching and completion rules as RunSales, applied to pending reloads, which carry
        /// only the amount, payment transaction and payment type.
        /// </summary>
        public void RunReloads(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    List<DataModel.Reload> pendingReloads = repository.GetPendingReloads();
                    List<DataModel.Reload> loopList = new List<DataModel.Reload>();
                    for (int loopCount = 0; loopCount * 10 < pendingReloads.Count; loopCount++)
                    {
                        loopList = pendingReloads.Skip(loopCount * 10).Take(10).ToList();
                        if (loopList.Any())
                        {
                            var reloadDtos = loopList.Select(x => new ReloadDTO
                            {
                                TransactionDateOffset = new DateTimeOffset(x.TransactionDate),
                                TransactionId = x.TransactionId,
                                ReloadAmount = x.ReloadAmount,
                                PaymentTransactionId = x.PaymentTransactionId,
                                PaymentTypeId = (int)x.PaymentTypeId
                            }).ToList();

                            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.POST_RELOADS).FirstOrDefault();

                            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                            {
                                if (client.PostReloads(httpClient, name, reloadDtos))
                                {
                                    repository.MarkPendingReloadsComplete(loopList);
                                    logger.Info($"MiddlewareService - Successfully Sent {reloadDtos.Count} Reload records up to Middleware");
                                }
                                else
                                {
                                    logger.Warn($"MiddlewareService - Error encountered Sending {reloadDtos.Count} Reload records to Middleware");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService - RunSales: An unhandled exception has occured");
                }
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Groups pending bills by collection date, sends one collection per group with
        /// per-denomination counts, and marks each group's bills complete when its post succeeds.
        /// </summary>
        public void RunPostCollections(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                try
                {
                    List<DataModel.Bill> pendingBills = repository.GetPendingCollections();
                    if (pendingBills.Any())
                    {
                        // Three bills collected at the same instant, two fives and a ten, become
                        // one collection with denominations 5×2 and 10×1.
                        var cashCollections = pendingBills.GroupBy(p => p.CollectionDate)
                        .Select(Collections => new CollectionDTO
                        {
                            CollectionDateOffset = new DateTimeOffset(Collections.Key.Value),
                            TransactionId = new DateTimeOffset(Collections.Key.Value).ToUnixTimeSeconds().ToString(),
                            Denominations = Collections.GroupBy(denom => denom.Denomination).Select(denomGrp => new CollectionDenominationDTO
                            {
                                Denomination = denomGrp.Key,
                                Quantity = denomGrp.Count()
                            }).ToList(),
                        }).ToList();

                        var serverAccessError = client.ServerErrors.Where(x => x.Key == client.POST_CASH_COLLECTION).FirstOrDefault();

                        if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                        {
                            foreach (var cashCollection in cashCollections)
                            {
                                if (client.PostCashCollection(httpClient, name, cashCollection))
                                {
                                    // Bills are matched back to the posted collection by comparing
                                    // their date as an offset, so only that group is marked
                                    // complete.
                                    repository.MarkPendingCollectionsComplete(pendingBills.Where(x => new DateTimeOffset(x.CollectionDate.Value) == cashCollection.CollectionDateOffset).ToList());
                                    LastCollectionPosted = DateTime.Now;
                                    logger.Info($"MiddlewareService - Successfully Sent Cash Collection record (ID: {cashCollection.TransactionId}) up to Middleware");
                                }
                                else
                                {
                                    logger.Error($"MiddlewareService - Error encountered Sending Cash Collection record (ID: {cashCollection.TransactionId}) up to Middleware");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService - An unhandled exception has occured while posting Cash Collections");
                }
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Sends pending messages, then pending events, each in batches of ten, marking a batch
        /// complete only after the server accepts it.
        /// </summary>
        public void PostMessages()
        {
            try
            {
                List<DataModel.Message> pendingMessages = repository.GetPendingMessages();
                List<DataModel.Message> messagesInLoop = new List<DataModel.Message>();

                for (int loopCount = 0; loopCount * 10 < pendingMessages.Count; loopCount++)
                {
                    // Batching follows RunSales: 23 pending messages go as 10, 10 and 3.
                    messagesInLoop = pendingMessages.Skip(loopCount * 10).Take(10).ToList();

                    if (messagesInLoop.Any())
                    {
                        logger.Info($"Posting {messagesInLoop.Count} messages to the Middleware");
                        var messages = new List<MessageDTO>();

                        foreach (var message in messagesInLoop)
                        {
                            var newMessage = new MessageDTO
                            {
                                MessageType = message.MessageType,
                                MessageTimeOffset = new DateTimeOffset(message.MessageTime),
                                Recipient = message.Recipient,
                                Subject = message.Subject,
                                Body = message.Body
                            };
                            // A stored sale is kept as JSON and restored to a SaleDTO so the
                            // server receives it structured.
                            if (!string.IsNullOrEmpty(message.Sale))
                            {
                                newMessage.Sale = Newtonsoft.Json.JsonConvert.DeserializeObject<SaleDTO>(message.Sale);
                            }
                            messages.Add(newMessage);
                        }
                        var serverAccessError = client.ServerErrors.Where(x => x.Key == client.POST_MESSAGES).FirstOrDefault();

                        if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                        {
                            if (client.PostMessages(httpClient, name, messages))
                            {
                                repository.MarkPendingMessagesComplete(messagesInLoop);
                                logger.Info($"{SERVICE_NAME} - PostMessages - Successfully Sent {messagesInLoop.Count} message records up to Middleware");
                            }
                            else
                            {
                                logger.Error($"{SERVICE_NAME} - PostMessages - Error encountered Sending {messagesInLoop.Count} message records up to Middleware");
                            }
                        }
                    }
                }

                // Events are Message records from a separate query and are posted through their
                // own endpoint and gate.
                List<Message> pendingEvents = repository.GetPendingEvents();
                List<Message> eventsInLoop = new List<Message>();

                for (int loopCount = 0; loopCount * 10 < pendingEvents.Count; loopCount++)
                {
                    eventsInLoop = pendingEvents.Skip(loopCount * 10).Take(10).ToList();

                    if (eventsInLoop.Any())
                    {
                        logger.Info($"Posting {eventsInLoop.Count} events to the Middleware");
                        var events = new List<EventDTO>();

                        foreach (var ev in eventsInLoop)
                        {
                            var newEvent = new EventDTO
                            {
                                EventTimeOffset = new DateTimeOffset(ev.MessageTime),
                                Subject = ev.Subject,
                                Body = ev.Body
                            };

                            if (!string.IsNullOrEmpty(ev.Sale))
                            {
                                newEvent.Sale = Newtonsoft.Json.JsonConvert.DeserializeObject<SaleDTO>(ev.Sale);
                            }

                            // Attachments hold comma-separated data file IDs; each file is loaded
                            // and sent with a fixed "image/jpg" MIME type.
                            if (!string.IsNullOrEmpty(ev.Attachments))
                            {
                                var attachments = new List<DataFileDTO>();
                                foreach (var attachment in ev.Attachments.Split(','))
                                {
                                    // Each listed ID must exist in the repository and be a valid
                                    // Guid string, since both GetDataFile's result and Guid.Parse
                                    // are used without checks.
                                    var dataFile = repository.GetDataFile(attachment);
                                    attachments.Add(new DataFileDTO
                                    {
                                        Data = dataFile.Data,
                                        DataFileGuid = Guid.Parse(dataFile.Id),
                                        MimeType = "image/jpg",
                                        Filename = dataFile.Id
                                    });
                                }
                                newEvent.Attachments = attachments.ToArray();
                            }

                            events.Add(newEvent);
                        }

                        var serverAccessError = client.ServerErrors.Where(x => x.Key == client.POST_EVENTS).FirstOrDefault();

                        if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                        {
                            if (client.PostEvents(httpClient, name, events))
                            {
                                // Events share MarkPendingMessagesComplete with messages, as both
                                // are Message records.
                                repository.MarkPendingMessagesComplete(eventsInLoop);
                                logger.Info($"{SERVICE_NAME} - PostEvents - Successfully Sent {eventsInLoop.Count} message records up to Middleware");
                            }
                            else
                            {
                                logger.Error($"{SERVICE_NAME} - PostEvents - Error encountered Sending {eventsInLoop.Count} message records up to Middleware");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere, including in the message stage, skips everything after it
                // in this call, the event stage included.
                logger.Error(ex, $"{SERVICE_NAME} - An unhandled exception has occured while posting messages");
            }
        }

        /// <summary>
        /// Thin loop around PostMessages so the DataSync-style direct call and the timed worker
        /// share one implementation.
        /// </summary>
        public void RunPostMessages(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                PostMessages();
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Weather holds the last good value: a null result from UpdateWeather logs an error and
        /// leaves it unchanged.
        /// </summary>
        public void RunUpdateWeather(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                WeatherDTO updatedWeather = UpdateWeather();
                if (updatedWeather != null)
                {
                    Weather = updatedWeather;
                }
                else
                {
                    logger.Error("MiddlewareService RunUpdateWeather - Null Weather Received");
                }
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Returns null when the gate blocks the call or the client throws.
        /// </summary>
        public WeatherDTO UpdateWeather()
        {
            WeatherDTO weather = null;
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_WEATHER).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    weather = client.GetWeather(httpClient, name);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "An unhandled error has occurred");
                }
            }

            return weather;
        }

        /// <summary>
        /// Pulls the advertisement list, deletes local ads whose title is absent from it, upserts
        /// every server ad, raises AdvertisementUpdate and then downloads their data files.
        /// </summary>
        public void UpdateAdvertisements()
        {
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_ADVERTISEMENTS).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    var ads = client.GetAdvertisements(httpClient, name);
                    if (ads != null)
                    {
                        var localAds = repository.GetAdvertisements();

                        // A left join on Title selects local ads with no server match; local
                        // titles A and B against server A and C remove B only.
                        var localAdsToRemove =
                            (from p in localAds
                             join ip in ads on p.Title equals ip.Title into gj
                             from ip in gj.DefaultIfEmpty()
                             where ip == null
                             select p).ToList();

                        if (localAdsToRemove.Any())
                        {
                            logger.Info($"Removing {localAdsToRemove.Count()} Advertisements");
                            localAdsToRemove.ForEach(x => localAds.Remove(x));
                            // Each removed ad's data file is deleted along with the ad.
                            localAdsToRemove.ForEach(x => repository.RemoveDataFile(x.DataFile));
                            repository.RemoveAdvertisements(localAdsToRemove);
                        }

                        foreach (var adDTO in ads)
                        {
                            // PlacementType is cast straight to AdvertisementTypes, so server
                            // values must line up with that enum.
                            var ad = new Advertisement
                            {
                                Id = adDTO.Id,
                                AdvertisementType = (AdvertisementTypes)adDTO.PlacementType,
                                Title = adDTO.Title,
                                Description = adDTO.Description,
                                StartDate = adDTO.StartDate,
                                EndDate = adDTO.EndDate,
                                ScreenSaver = adDTO.ScreenSaver,
                                HomeScreen = adDTO.HomeScreen,
                                FullScreen = adDTO.FullScreen,
                                ShowTitle = adDTO.ShowTitle,
                                ProductId = adDTO.ProductId,
                                DataFileGuid = adDTO.DataFileGuid.ToString()
                            };

                            repository.UpsertAdvertisement(ad);
                        }

                        // Raised before GetDataFiles runs, so subscribers may see ads whose files
                        // are not stored yet.
                        AdvertisementUpdate?.Invoke(this, EventArgs.Empty);
                        logger.Info($"MiddlewareService UpdateAdvertisements - Saved {ads.Count()} Advertisements to the Database");

                        if (ads.Any())
                        {
                            // Exceptions thrown while downloading are caught by this method's
                            // catch, not inside GetDataFiles.
                            GetDataFiles(ads.Select(x => x.DataFileGuid.ToString()).ToList());
                        }
                    }
                    else
                    {
                        logger.Error("MiddlewareService UpdateAdvertisements - Null Advertisement List Received");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService UpdateAdvertisements - An unhandled Exception has occurred");
                }
            }
        }

        /// <summary>
        /// Timed loop around UpdateAdvertisements, which is also called directly by the DataSync
        /// command.
        /// </summary>
        public void RunUpdateUpdateAdvertisements(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                UpdateAdvertisements();
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Syncs server promotions into the repository, keeping locally held category promotions,
        /// and reconciles each promotion's product list before saving it; PromotionUpdate fires
        /// after every promotion is saved.
        /// </summary>
        public void UpdatePromotions()
        {
            var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_PROMOTIONS).FirstOrDefault();

            if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
            {
                try
                {
                    // This call is not given httpClient, unlike the other client calls.
                    var promos = client.GetPromotions(name);
                    if (promos != null)
                    {
                        logger.Info($"There were {promos.Count} promotions returned from Middleware");
                        // Category promotions are left out of the removal check, so they are never
                        // deleted for being absent from the server list.
                        var localPromos = repository.GetPromos().Where(x => x.PromotionTypeId != PromotionTypes.Category).ToList();

                        // A left join on PromotionCode against server Id picks local non-category
                        // promotions the server no longer lists.
                        var localPromosToRemove =
                            (from p in localPromos
                             join lp in promos on p.PromotionCode equals lp.Id into gj
                             from lp in gj.DefaultIfEmpty()
                             where lp == null
                             select p).ToList();

                        if (localPromosToRemove.Any())
                        {
                            logger.Info($"Removing {localPromosToRemove.Count()} promos from the database");
                            localPromosToRemove.ForEach(x => localPromos.Remove(x));
                            repository.RemovePromos(localPromosToRemove);
                        }

                        // Only when non-category promotions remain are category promotions loaded
                        // and appended to the import list, so they pass through the same product
                        // reconciliation.
                        if (repository.GetPromos().Where(x => x.PromotionTypeId != PromotionTypes.Category).Any())
                        {
                            localPromos = repository.GetPromos();
                            var categoryPromos = repository.GetPromos().Where(x => x.PromotionTypeId == PromotionTypes.Category).ToList();
                            foreach (var categoryPromo in categoryPromos)
                            {
                                // The appended DTO has an empty Products array, so the
                                // reconciliation below removes any PromotionProducts that category
                                // promotion holds.
                                promos.Add(new PromotionDTO
                                {
                                    Adjustment = (double?)categoryPromo.Adjustment,
                                    Days = categoryPromo.Days,
                                    EndDate = categoryPromo.EndDate,
                                    StartDate = categoryPromo.StartDate,
                                    StartTime = categoryPromo.StartTime,
                                    EndTime = categoryPromo.EndTime,
                                    Categories = categoryPromo.Categories,
                                    Title = categoryPromo.Title,
                                    PromotionTypeId = (int)categoryPromo.PromotionTypeId,
                                    Id = categoryPromo.PromotionCode,
                                    Products = new PromotionProductDTO[] { },
                                    LastUpdated = DateTime.Now
                                });
                            }
                        }
                        foreach (var import in promos)
                        {
                            var promotion = localPromos.Where(x => x.PromotionCode == import.Id).FirstOrDefault();
                            // An existing promotion keeps its stored fields; only its product list
                            // is reconciled, and new promotions are built from the import.
                            if (promotion == null)
                            {
                                promotion = new Promotion();
                                // A null adjustment from the server is stored as zero.
                                promotion.Adjustment = import.Adjustment == null ? 0.00M : (decimal)import.Adjustment;
                                promotion.Days = import.Days;
                                promotion.EndDate = import.EndDate;
                                promotion.EndTime = import.EndTime;
                                promotion.LastUpdated = DateTime.Now;
                                promotion.PromotionCode = import.Id;
                                promotion.StartDate = import.StartDate;
                                promotion.StartTime = import.StartTime;
                                promotion.Title = import.Title;
                                promotion.Categories = import.Categories;
                                promotion.PromotionTypeId = (PromotionTypes)import.PromotionTypeId;
                            }
                            if (promotion.PromotionProducts == null)
                            {
                                promotion.PromotionProducts = new List<PromotionProduct>();
                            }
                            var importPromoProducts = new List<PromotionProductDTO>();

                            if (import.Products.Any())
                            {
                                foreach (var product in import.Products)
                                {
                                    importPromoProducts.Add(product);
                                }
                            }

                            // A left join on ProductCode finds stored promotion products the
                            // import no longer lists, which are removed from the promotion and the
                            // repository.
                            var productsToRemove =
                                    (from pp in promotion.PromotionProducts
                                     join lpp in importPromoProducts on pp.ProductCode equals lpp.ProductCode into gj
                                     from lpp in gj.DefaultIfEmpty()
                                     where lpp == null
                                     select pp).ToList();

                            if (productsToRemove.Any())
                            {
                                productsToRemove.ForEach(x => promotion.PromotionProducts.Remove(x));
                                repository.RemovePromotionProducts(productsToRemove);
                            }

                            // Listed products are updated in place or added, so a code appearing
                            // once ends with exactly one entry carrying the imported Adjust value.
                            foreach (var item in importPromoProducts)
                            {
                                var promotionProduct = promotion.PromotionProducts.Where(x => x.ProductCode == item.ProductCode).FirstOrDefault();
                                if (promotionProduct == null)
                                {
                                    promotionProduct = new PromotionProduct();
                                    promotion.PromotionProducts.Add(promotionProduct);
                                }
                                promotionProduct.PromotionId = promotion.Id;
                                promotionProduct.ProductCode = item.ProductCode;
                                promotionProduct.Adjust = item.Adjust;
                            }
                            // Saved per promotion, so an exception mid-loop leaves earlier
                            // promotions already written.
                            repository.UpsertPromos(promotion);
                        }
                        PromotionUpdate?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "MiddlewareService UpdatePromotions - An unhandled exception has occurred");
                }
            }
        }

        public void RunUpdatePromotions(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                UpdatePromotions();
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Downloads data files for the given IDs and stores those that arrive with data; there is
        /// no try block, so exceptions reach the caller.
        /// </summary>
        public void GetDataFiles(List<string> dataFileGuids)
        {
            if (dataFileGuids != null && dataFileGuids.Any())
            {
                // The repository narrows the requested IDs to the list actually downloaded.
                var localDownloadList = repository.GetDataFileDownloadList(dataFileGuids).ToList();
                var serverAccessError = client.ServerErrors.Where(x => x.Key == client.GET_FILE).FirstOrDefault();

                if (serverAccessError.Key == null || serverAccessError.Value.AddHours(12) < DateTime.Now)
                {
                    foreach (var dataFileGuid in localDownloadList)
                    {
                        var dataFile = client.GetFile(httpClient, name, dataFileGuid);
                        // A null file or null data is skipped silently and will be requested again
                        // next time.
                        if (dataFile != null && dataFile.Data != null)
                        {
                            logger.Info($"MiddlewareService GetDataFiles - Downloaded {dataFile.DataFileGuid.ToString()} ({dataFile.Data.Length.ToString()} bytes)");
                            repository.UpsertDataFile(new DataFile
                            {
                                Id = dataFile.DataFileGuid.ToString(),
                                Data = dataFile.Data
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timed loop around UpdateNetworkUsage; no server call is made here, only a local write.
        /// </summary>
        public void RunUpdateNetworkUsage(TimeSpan interval)
        {
            while (!cts.IsCancellationRequested)
            {
                UpdateNetworkUsage();
                cts.Token.WaitHandle.WaitOne(interval);
            }
        }

        /// <summary>
        /// Records cumulative received bytes for each non-loopback interface in the repository;
        /// nothing is written while no network is available.
        /// </summary>
        public void UpdateNetworkUsage()
        {
            try
            {
                if (NetworkInterface.GetIsNetworkAvailable() == false)
                {
                    return;
                }

                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                List<Stats> usageStats = new List<Stats>();
                for (int i = 0; i < nics.Count(); i++)
                {
                    if (nics[i].NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        Stats trace = new Stats();
                        // PhysicalAddress.ToString gives uppercase hex without separators, so an
                        // interface yields a key such as "Network001A2B3C4D5E".
                        trace.Key = "Network" + nics[i].GetPhysicalAddress().ToString();
                        // BytesReceived is a running total since the interface came up, not a
                        // per-interval delta, stored as a string.
                        trace.Value = nics[i].GetIPv4Statistics().BytesReceived.ToString();
                        usageStats.Add(trace);
                    }
                }

                repository.UpsertNetworkUsage(usageStats);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "MiddlewareService UpdateNetworkUsage - An unhandled Exception has occurred");
            }
        }

        #endregion Public Methods

        #region Public Properties

        // For working with and callbacks from the middleware
        public bool Unauthorized { get; set; }

        /// <summary>
        /// Raised synchronously on the worker thread that triggered them, so handlers block that
        /// loop until they return.
        /// </summary>
        public event EventHandler ProductUpdate;
        public event EventHandler AdvertisementUpdate;
        public event EventHandler Reboot;
        public event EventHandler SoftReboot;
        public event EventHandler PromotionUpdate;
        public event EventHandler ServiceStarted;

        /// <summary>
        /// Set by RunProvision from each provisioning response.
        /// </summary>
        public string ActivationCode { get; set; }
        /// <summary>
        /// Updated only after a successful kiosk heartbeat.
        /// </summary>
        public DateTime LastHeartbeat { get; set; }
        public DateTime LastProductUpdate { get; private set; }
        /// <summary>
        /// Taken from the repository at construction and not changed afterwards.
        /// </summary>
        public DateTime LastCollection { get; private set; }
        /// <summary>
        /// Updated each time a collection group is accepted by the server.
        /// </summary>
        public DateTime LastCollectionPosted { get; private set; }
        public DateTime LastSalePosted { get; private set; }
        public DateTime LastLocationUpdate { get; private set; }
        public DateTime LastAdvertisementUpdate { get; private set; }
        public DateTime LastConfigurationUpdate { get; private set; }
        public DateTime LastPromotionUpdate { get; private set; }
        public WeatherDTO Weather { get; set; }

        #endregion Public Properties

        #region Private Fields

        private const string SERVICE_NAME = "Middleware Service";
        /// <summary>
        /// Created in Start and read by every loop on each pass; it stays null until Start first
        /// runs.
        /// </summary>
        public CancellationTokenSource cts;
        /// <summary>
        /// One field per worker, each passed into StartMiddlewareWorker when that worker starts.
        /// </summary>
        private Task heartbeatsWorker;
        private Task salesWorker;
        private Task reloadsWorker;
        private Task collectionsWorker;
        private Task alertsWorker;
        private Task updateProductsWorker;
        private Task updateAdvertisementWorker;
        private Task updateWeatherWorker;
        private Task updateMetadataWorker;
        private Task provisioningWorker;
        private Task updatePromotionsWorker;
        private Task updateNetworkUsageWorker;
        /// <summary>
        /// The default scheduler runs each LongRunning worker on its own dedicated thread.
        /// </summary>
        private readonly TaskScheduler scheduler = TaskScheduler.Default;
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private string name;
        private string serialNumber;
        private string teamViewerId;
        private string uri;
        private string apiKey;
        private int equipmentTypeId;
        /// <summary>
        /// Passed into every MiddlewareClient call except GetPromotions.
        /// </summary>
        public HttpClient httpClient;
        private MiddlewareClient client;
        private ITemperatureMonitorService temperatureMonitorService;
        private IDeviceService deviceService;
        private ICreditHandlerService creditHandlerService;
        private IConfigurationService configurationService;
        /// <summary>
        /// Refreshed in Start and after each product pull; null or MockSensorBoard means no real
        /// thermal probe.
        /// </summary>
        private ISensorBoard sensorBoard;
        private IEquipmentRepository repository;
        /// <summary>
        /// Set only by RunUpdateMetadata and never reset, so once that loop ends it does not resume
        /// after a later Start.
        /// </summary>
        private bool metadataSent = false;
        #endregion Private Fields
    }
}
