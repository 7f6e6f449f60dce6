using System;

namespace Service.UcbMonitor
{
    public interface IUcbMonitorService
    {
        event EventHandler ServiceStarted;

        /// <summary>
        /// Raised with the new text when the vending machine's display changes.
        /// </summary>
        event EventHandler<string> DisplayChanged;

        /// <summary>
        /// The vending machine's display text, as last read from the board.
        /// </summary>
        string Display { get; }

        void Start();

        /// <summary>
        /// Presses a key of the vending machine ("~" toggles its service menu).
        /// </summary>
        void Key(string key);

        /// <summary>
        /// Vends one unit from the slot.
        /// </summary>
        void Sell(int slotNum);
    }
}
