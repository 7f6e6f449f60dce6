/*
 * Holds raw Response text and one flag for each of three slave machines.
 */
namespace Service.Device
{
    public class SlaveResult : IUcbResponse
    {
        public bool SlaveMachine1 { get; set; }
        public bool SlaveMachine2 { get; set; }
        public bool SlaveMachine3 { get; set; }

        public string Response { get; set; }
    }
}
