using DataModel.Repositories;

namespace Ui.Kiosk
{
    /// <summary>
    /// Portrait layout's twin for a wide screen: the same content, hot buttons and menu.
    /// </summary>
    public class LandscapeViewModel : PotraitViewModel
    {
        public LandscapeViewModel(IEquipmentRepository equipmentRepository) : base(equipmentRepository)
        {
        }
    }
}
