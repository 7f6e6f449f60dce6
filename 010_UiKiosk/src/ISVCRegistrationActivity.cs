/*
 * Declares a session activity that raises CardSwiped with a string payload.
 */
using System;
using Service.Session;

namespace Ui.Kiosk
{
    public interface ISVCRegistrationActivity : ISessionActivity
    {
        event EventHandler<string> CardSwiped;
    }
}
