/*
 * Relays card swipes during a sign-up step. Focus subscribes one handler to the magnetic stripe
 * reader from the device service. When the credit handler's client supports swiping, Focus also
 * subscribes it to that client's CardSwiped event, and Unfocus removes the same subscriptions.
 * Each read counts as session activity and passes the card's track 2 text on. Focus has to run
 * before Unfocus, because Unfocus uses the reader that Focus stored.
 */
using System;
using NLog;
using Service.CreditHandler;
using Service.Device;
using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Card sign-up step: while focused, a swiped card's track 2 text is passed on through
    /// CardSwiped.
    /// </summary>
    public class SVCRegistrationActivity : ISVCRegistrationActivity
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ISessionService sessionService;
        private readonly IDeviceService deviceService;
        private readonly ICreditHandlerService creditHandler;
        private IMagneticStripeReader magneticStripeReader;

        public event EventHandler<string> CardSwiped;
        public event EventHandler Completed;

        public bool IsFocused { get; private set; }
        /// <summary>
        /// Starts true so the step reads as done until Focus clears it; Complete sets it back.
        /// </summary>
        public bool IsCompleted { get; set; } = true;
        public bool HasTimer => true;

        public SVCRegistrationActivity(ISessionService sessionService, IDeviceService deviceService, ICreditHandlerService creditHandler)
        {
            this.sessionService = sessionService;
            this.deviceService = deviceService;
            this.creditHandler = creditHandler;
        }

        public void Focus()
        {
            logger.Info("SVCRegistrationActivity Focus - Attaching MSR");
            IsFocused = true;
            IsCompleted = false;

            magneticStripeReader = deviceService.GetDevice<IMagneticStripeReader>();
            magneticStripeReader.CardRead += MagneticStripeReader_CardRead;
            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped += MagneticStripeReader_CardRead;
            }
        }

        public void Unfocus()
        {
            logger.Info("SVCRegistrationActivity Unfocus - Detaching MSR");
            IsFocused = false;

            // Removes the handler from the reader fetched in Focus, not from a fresh lookup, so it
            // comes off the instance it was added to.
            magneticStripeReader.CardRead -= MagneticStripeReader_CardRead;
            if (creditHandler.Client is iCreditHandlerSwipe)
            {
                ((iCreditHandlerSwipe)creditHandler.Client).CardSwiped -= MagneticStripeReader_CardRead;
            }
        }

        public void Complete()
        {
            IsCompleted = true;
        }

        private void MagneticStripeReader_CardRead(object sender, CardData cardData)
        {
            // Activity is reported even when the read carries no card data.
            sessionService.ActivityDetected(this, "SVCRegistrationActivity - Card Swiped");
            // When cardData is null, the ?. passes null as the track text instead of throwing.
            CardSwiped?.Invoke(this, cardData?.Track2);
        }
    }
}
