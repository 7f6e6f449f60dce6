/*
 * Holds a command's reply text in a single settable Response string.
 */
using Service.Configuration;
using Service.Device;
using Service.Device.Helpers;

namespace Service.Device
{
    public class UcbResponse : IUcbResponse
    {
        public string Response { get; set; }
    }
}
