using System;

namespace Service.Device
{
    public interface IBillValidator : IDevice
    {
        event EventHandler<BillValidatorEventArgs> BillInserted;

        void EnableAcceptance();

        void DisableAcceptance();

        /// <summary>
        /// Takes a bill of the given amount as if it were inserted.
        /// </summary>
        void CashPayment(string amount);
    }

    public class BillValidatorEventArgs : EventArgs
    {
        public int Denomination { get; set; }
    }
}
