using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Session step for the operator menu.
    /// </summary>
    public interface IOperatorMenuActivity : ISessionActivity
    {
    }
}
