using System;
using System.Linq;
using DataModel;
using DataModel.Repositories;

namespace Ui.Kiosk
{
    public class SlotInventory
    {
        /// <summary>
        /// Units of the slot's product sold since the slot was last filled.
        /// </summary>
        public int ToFillValue { get; set; }
    }

    public static class PlanogramSlotExtension
    {
        /// <summary>
        /// How many units the slot needs to be full again: the units of its product sold since its
        /// fill date, at most its par when capAtPar is set.
        /// </summary>
        public static SlotInventory CheckInventory(this PlanogramSlot slot, IEquipmentRepository repository, bool capAtPar)
        {
            int sold = (repository.AllSales() ?? new System.Collections.Generic.List<Sale>())
                .Where(x => x.TransactionDate >= slot.FillDate)
                .SelectMany(x => x.SaleItems)
                .Where(x => x.ProductCode == slot.ProductCode)
                .Sum(x => x.Quantity);
            return new SlotInventory { ToFillValue = capAtPar ? Math.Min(sold, slot.Par) : sold };
        }
    }
}
