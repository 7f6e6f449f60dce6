/*
 * Registers a new stored value card with the ELBENEX card management SOAP service. The outcome is
 * reported both on the TransactionData passed in and through DeviceAlert events. RegisterNewCard
 * masks the card number down to its last four characters and runs DoRegistration as a task,
 * requesting cancellation after 5000 ms and turning a cancellation into a TIMEOUT result.
 * DoRegistration checks the registration website and enable settings and gets a psPortTypeClient
 * from GetClient. It then either adds the card to an existing user or creates a new user. The
 * cardLast4 field is instance state set by RegisterNewCard and read inside DoRegistration, so it
 * holds the value from the most recent call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Channels;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.CreditHandler.ELBENEXCardManagementService;

namespace Service.CreditHandler
{
    public class ELBENEXCardManagerClient : DeviceAbstract
    {
        private IConfigurationService configurationService;

        public event EventHandler<CardRegistrationResult> RegistrationSubmitted;
        public override event EventHandler<DeviceAlertArgs> DeviceAlert;

        private Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Holds the last four characters of the card number being registered, or "NULL" when none
        /// was given. Every log and alert message in this class uses it.
        /// </summary>
        private string cardLast4 = string.Empty;

        /// <summary>
        /// Ten consumer settings, ids "1" through "10", each with value "0". They are sent only
        /// when a new user is created.
        /// </summary>
        private List<PSConsumerSetting> defaultConsumerSettings = new List<PSConsumerSetting>()
        {
            new PSConsumerSetting() { settingId = "1", value = "0" },
            new PSConsumerSetting() { settingId = "2", value = "0" },
            new PSConsumerSetting() { settingId = "3", value = "0" },
            new PSConsumerSetting() { settingId = "4", value = "0" },
            new PSConsumerSetting() { settingId = "5", value = "0" },
            new PSConsumerSetting() { settingId = "6", value = "0" },
            new PSConsumerSetting() { settingId = "7", value = "0" },
            new PSConsumerSetting() { settingId = "8", value = "0" },
            new PSConsumerSetting() { settingId = "9", value = "0" },
            new PSConsumerSetting() { settingId = "10", value = "0" }
        };

        public ELBENEXCardManagerClient(IConfigurationService configurationService)
        {
            this.configurationService = configurationService;
        }

        public async void RegisterNewCard(TransactionData reg)
        {
            var cts = new System.Threading.CancellationTokenSource();
            // A non-empty card number needs at least four characters: a shorter one makes
            // Substring throw ArgumentOutOfRangeException here, before the try block. Example:
            // "4111111111111111" gives "1111".
            cardLast4 = string.IsNullOrEmpty(reg.CardRegistration.CardNumber) ? "NULL" : reg.CardRegistration.CardNumber.Substring(reg.CardRegistration.CardNumber.Length - 4);

            try
            {
                // Cancellation is requested 5000 ms after this line. An OperationCanceledException
                // coming out of the await is caught below and recorded as a timeout.
                cts.CancelAfter(5000);
                await DoRegistration(reg, cts);
            }
            catch (System.OperationCanceledException ex)
            {

                logger.Error(ex, "New card registratation timed out, Metadata: Card #: ***************" + cardLast4 + ", Email Address: " + reg.CardRegistration.EmailAddress + ", Mobile #: " + reg.CardRegistration.MobileNumber);

                if (DeviceAlert != null)
                    DeviceAlert(this, new DeviceAlertArgs("NewCardRegistrationFailed", "Card #: ***************" + cardLast4 + ", Email Address: " + reg.CardRegistration.EmailAddress + ", Mobile #: " + reg.CardRegistration.MobileNumber));

                // TIMEOUT is stored as the text of its enum name, the same way DoRegistration
                // stores SUCCESS and ERROR.
                reg.TransactionResult = string.Format("{0}", RegistrationResult.TIMEOUT);
                reg.Message = "Registration process has timed out.";
                reg.Status = CreditHandlerTransactionStatus.FAILURE;
            }
        }


        /// <summary>
        /// Runs the whole registration inside a task started with the token and writes the result
        /// into reg instead of returning it. If the website setting is empty or registrations are
        /// disabled, only a warning is logged: reg is left as it was and no alert is raised.
        /// </summary>
        private async Task DoRegistration(TransactionData reg, System.Threading.CancellationTokenSource cts)
        {
            await Task.Factory.StartNew(() =>
            {
                var userId = string.Empty;
                var metadata = string.Empty;
                var communicationValue = string.Empty;

                try
                {
                    string cardRegistrationWebsite = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONWEBSITE);

                    string welcomeMessage = @"Thank you for registering." + Environment.NewLine + @"Please login to " + cardRegistrationWebsite + @" to complete your new account.";

                    if (!string.IsNullOrEmpty(cardRegistrationWebsite))
                    {
                        if (configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONSENABLED, false))
                        {
                            // Metadata prefers the email address when both are filled in. It only
                            // feeds logs and alerts, not the identity sent to the service.
                            if (!string.IsNullOrEmpty(reg.CardRegistration.EmailAddress))
                            {
                                metadata = "Card #: ***************" + cardLast4 + ", Email Address: " + reg.CardRegistration.EmailAddress;
                                communicationValue = reg.CardRegistration.EmailAddress;
                            }
                            else if (!string.IsNullOrEmpty(reg.CardRegistration.MobileNumber))
                            {
                                metadata = "Card #: ***************" + cardLast4 + ", Mobile #: " + reg.CardRegistration.MobileNumber;
                                communicationValue = reg.CardRegistration.MobileNumber;
                            }
                            else
                            {
                                metadata = "Card #: ***************" + cardLast4;
                            }

                            var client = GetClient();

                            PSTokenResponse response = null;
                            if (client != null)
                            {
                                // The user id follows CommunicationType, not which field is filled
                                // in. An Email type with an empty address therefore sends an empty
                                // id.
                                userId = reg.CardRegistration.CommunicationType == CardRegistrationCommunicationType.Email ? reg.CardRegistration.EmailAddress : reg.CardRegistration.MobileNumber;


                                // A getUser returnCode of 1 is taken as an existing account for
                                // these credentials, and the card is added to it. Any other code
                                // leads to creating a new user.
                                if (client.getUser(userId, reg.CardRegistration.Password).returnCode == 1)
                                {
                                    response = client.registerAnotherCard(userId, reg.CardRegistration.Password, reg.CardRegistration.CardNumber, reg.CardRegistration.CardSecurityCode);
                                }
                                else
                                {
                                    // Address, city, state, postal code and country are fixed
                                    // literals here, not the CardRegistration fields. The password
                                    // is passed twice, and the number 4 and
                                    // defaultConsumerSettings are sent as they stand.
                                    response = client.createUserWithMobile(reg.CardRegistration.CardNumber, reg.CardRegistration.CardSecurityCode, (int)reg.CardRegistration.CommunicationType, reg.CardRegistration.EmailAddress, reg.CardRegistration.MobileNumber, 4, reg.CardRegistration.FirstName, reg.CardRegistration.LastName, "YOUR ADDRESS", "YOUR CITY", "OH", "00000", "US", reg.CardRegistration.Password, reg.CardRegistration.Password, defaultConsumerSettings.ToArray());
                                }

                                // Only returnCode 1 counts as success. The service's returnMessage
                                // is logged either way, and on failure it also becomes the message
                                // shown to the user.
                                if (response.returnCode == 1)
                                {
                                    logger.Info("New card registration success.  Response Message: " + response.returnMessage + ", MetaData: " + metadata);

                                    reg.TransactionResult = string.Format("{0}", RegistrationResult.SUCCESS);
                                    reg.Message = welcomeMessage ?? "";
                                    reg.Status = CreditHandlerTransactionStatus.SUCCESS;

                                    // Alerts are raised on the task's thread, not on the thread
                                    // that called RegisterNewCard.
                                    if (DeviceAlert != null)
                                        DeviceAlert(this, new DeviceAlertArgs("NewCardRegistrationSuccess", metadata));
                                }
                                else
                                {
                                    logger.Warn("New card registration failed.  Response Message: " + response.returnMessage + ", MetaData: " + metadata);

                                    reg.TransactionResult = string.Format("{0}", RegistrationResult.ERROR);
                                    reg.Message = response.returnMessage ?? "";
                                    reg.Status = CreditHandlerTransactionStatus.FAILURE;

                                    if (DeviceAlert != null)
                                        DeviceAlert(this, new DeviceAlertArgs("NewCardRegistrationFailed", metadata));
                                }
                            }
                            else
                            {
                                // Reached when GetClient returned null, which happens when the
                                // registration URI setting is empty or building the client threw.
                                logger.Warn("ELBENEX Cardswipe Proximity Credential or ELBENEX Client was null when a registration was attempted");

                                reg.TransactionResult = string.Format("{0}", RegistrationResult.ERROR);
                                reg.Message = "There was an error processing this request";
                                reg.Status = CreditHandlerTransactionStatus.FAILURE;

                                if (DeviceAlert != null)
                                    DeviceAlert(this, new DeviceAlertArgs("NewCardRegistrationFailed", metadata));
                            }
                        }
                        else
                        {
                            logger.Warn("ELBENEX Card Registrations are disabled");
                        }
                    }
                    else
                    {
                        logger.Warn("ELBENEX Configuration unavailable for card replenishments");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the steps above, including the service calls, is reported
                    // as ERROR with a NewCardRegistrationFailed alert. Metadata is still empty if
                    // the failure happened before it was set.
                    logger.Error(ex, "An exception was thrown while attempting to register a new stored value card");

                    reg.TransactionResult = string.Format("{0}", RegistrationResult.ERROR);
                    reg.Message = "There was an error processing this request";
                    reg.Status = CreditHandlerTransactionStatus.FAILURE;

                    if (DeviceAlert != null)
                        DeviceAlert(this, new DeviceAlertArgs("NewCardRegistrationFailed", metadata));
                }
            }, cts.Token);
        }

        /// <summary>
        /// Builds a SOAP 1.2 client over HTTPS with MTOM encoding and no WS-Addressing, pointed at
        /// the configured registration URI. A new client is created on each call. It returns null
        /// after logging when the URI is empty or any step throws.
        /// </summary>
        private psPortTypeClient GetClient()
        {
            psPortTypeClient result = null;

            try
            {
                string cardRegistrationLocation = configurationService.GetValue(SettingNames.CREDITHANDLER_ELBENEX_CARDREGISTRATIONURI);

                if (!string.IsNullOrEmpty(cardRegistrationLocation))
                {
                    HttpsTransportBindingElement httpSBindingElement = new HttpsTransportBindingElement();
                    // Buffer and message size limits are raised to int.MaxValue so the transport
                    // does not reject large responses.
                    httpSBindingElement.MaxBufferSize = int.MaxValue;
                    httpSBindingElement.MaxReceivedMessageSize = int.MaxValue;

                    MtomMessageEncodingBindingElement mtomBindingElement = new MtomMessageEncodingBindingElement() { MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None) };
                    CustomBinding binding = new CustomBinding(mtomBindingElement, httpSBindingElement);

                    EndpointAddress address = new EndpointAddress(cardRegistrationLocation);

                    // Sets ServicePointManager's protocol to TLS 1.2 every time a client is built.
                    // The setting applies to the whole process, not just this client.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    result = new psPortTypeClient(binding, address);
                }
                else
                {
                    logger.Warn("Unable to load client necessary to connect to registration service");
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while Creating ELBENEX card registration client");
            }

            return result;
        }
    }

}
