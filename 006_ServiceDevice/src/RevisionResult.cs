/*
 * Holds a revision reply: raw Response text, machine id and firmware release.
 */
namespace Service.Device
{
    public class RevisionResult : IUcbResponse
    {
        public string Response { get; set; }

        public string MachineId { get; set; }

        public string FirmwareRelease { get; set; }
    }
}
