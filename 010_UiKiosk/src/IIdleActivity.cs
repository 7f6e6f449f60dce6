using Service.Session;

namespace Ui.Kiosk
{
    /// <summary>
    /// Session step the session falls back to when nothing else is going on.
    /// </summary>
    public interface IIdleActivity : ISessionActivity
    {
    }
}
