using System;
using System.Collections.Generic;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device.Helpers;

namespace Service.Device
{
    /// <summary>
    /// Returned by UCB.Factory when no port is configured or building VEUcb throws. Every member
    /// does nothing but keep the commands submitted: Status is always true, the getters return
    /// null or 0, and CommandComplete is never raised.
    /// </summary>
    public class MockUcb : DeviceAbstract, IUcb
    {
        public bool Etx { get; set; }
        /// <summary>The commands submitted (e.g. the vends), in order.</summary>
        public List<iSerialCommand> Submitted { get; } = new List<iSerialCommand>();

        public event EventHandler<bool> CommandComplete;

        #region iDevice Implementation
        public override void Start()
        { }

        public override Boolean Status()
        {
            return true;
        }

        public override void Stop()
        { }
        #endregion

        #region iSerial Implementation

        public void SubmitCommand(iSerialCommand command)
        { Submitted.Add(command); }

        public void Initialize()
        { }

        public byte[] GetCommand()
        {
            return null;
        }

        public byte[] GetAcknowledgement()
        {
            return null;
        }

        public byte[] GetResponse()
        {
            return null;
        }

        public void SetResponse(byte[] response)
        { }

        public int GetTimeout()
        {
            return 0;
        }

        public void Complete(Boolean success)
        { }

        void IUcb.AddRunnerCommand(string name, RunnerCommand command)
        {

        }

        void IUcb.setCommandDelay(int commandDelayMs)
        {

        }
        #endregion
    }
}
