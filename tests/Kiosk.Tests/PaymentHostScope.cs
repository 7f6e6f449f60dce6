using PaymentHosts;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Kiosk.Tests
{
    /// <summary>
    /// The payment host stand-ins a test starts, stopped on Dispose. The clients that speak only
    /// HTTPS check the host's certificate as ever: while an HTTPS stand-in runs, the user's trusted
    /// roots hold the stand-ins' certificate.
    /// </summary>
    public sealed class PaymentHostScope : IDisposable
    {
        private readonly List<PaymentHost> hosts = new List<PaymentHost>();
        private bool trusted;

        public T Start<T>(T host) where T : PaymentHost
        {
            if (host.Https && !trusted)
            {
                Trust(store => store.Add(X509CertificateLoader.LoadCertificate(PaymentHost.Certificate.RawData)));
                trusted = true;
            }
            hosts.Add(host);
            host.Start();
            return host;
        }

        public void Dispose()
        {
            hosts.ForEach(x => x.Dispose());
            if (trusted)
            {
                Trust(store => store.Remove(X509CertificateLoader.LoadCertificate(PaymentHost.Certificate.RawData)));
            }
        }

        private static void Trust(Action<X509Store> change)
        {
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            change(store);
        }
    }
}
