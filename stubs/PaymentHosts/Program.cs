// Starts the payment host stand-ins on 127.0.0.1, one port each counting up from the base port
// (first argument, default 18080), and prints each address for the kiosk's settings.
using System;
using System.Threading;
using PaymentHosts;

int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
PaymentHost[] hosts =
{
    new PorticoHost(),
    new UsConnectHost(),
    new VolanteHost(),
    new OhipHost(),
    new EPortConnectHost(),
    new CardManagementHost(),
    new VeCashHost(),
    new OneCardHost(),
    new NayaxLynxHost(),
};
foreach (PaymentHost host in hosts)
{
    host.Start(port++);
    Console.WriteLine($"{host.Name,-32} {host.Url}");
}
Console.WriteLine($"The HTTPS hosts' certificate: {PaymentHost.CertificateFile}. Ctrl+C stops.");
Thread.Sleep(Timeout.Infinite);
