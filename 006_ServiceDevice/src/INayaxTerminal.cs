/*
 * A payment terminal driven by sale, info and cancel sessions, reporting card reads and sale
 * completion through events.
 */
using System;

namespace Service.Device
{
    public interface INayaxTerminal : IDevice
    {
        event EventHandler<string> CardRead;

        event EventHandler SessionBegin;

        event EventHandler<bool> SaleTransactionCompleted;

        void SaleSession(decimal amount);

        void InfoSession();

        void CancelSession();

        string GetSerialNumber();
    }
}
