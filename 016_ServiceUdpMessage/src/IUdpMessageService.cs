using System;
using System.Collections.Generic;

namespace Service.UdpMessage
{
    public interface IUdpMessageService
    {
        event EventHandler ServiceStarted;

        /// <summary>
        /// Outcome of the last SendMessage, set before it returns.
        /// </summary>
        bool Result { get; }

        void Start();

        void SendMessage(List<SaleData> sales);
    }
}
