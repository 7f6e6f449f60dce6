/*
 * Defines the contract between the session service and its activities. The service raises timeout,
 * warning, activity and debug events, and each activity exposes its focus state, its completion
 * state and whether it runs a timed session.
 */
using System;

namespace Service.Session
{
    public interface ISessionService
    {   
        ISessionActivity IdleActivity { get; set; }

        event EventHandler SessionTimeout;
        event EventHandler<int> SessionTimeoutWarning;
        event EventHandler SessionIdleTimeout;
        event EventHandler<string> SessionActivityDetected;
        event EventHandler<ActivityAlert> SessionActivityAlert;
        event EventHandler ServiceStarted;
        event EventHandler DebugStatusEvent;

        /// <summary>
        /// Matching is done against the interfaces an activity implements, so T is expected to be
        /// an interface type.
        /// </summary>
        T GetActivity<T>(bool switchFocus = true) where T: ISessionActivity;

        void ResetActivities();
        void ResetSessionTimer();

        int CurrentSessionCounter { get; }

        void Start();
        void Stop();

        void ActivityAlert(string subject, string body = "");
        void ActivityDetected(object sender, string message);
        void AddActivity(ISessionActivity activity);
        void Complete(ISessionActivity sessionActivity, Type nextFocus = null);
        void SessionTimeoutUpdate();
    }

    public interface ISessionActivity
    {
        /// <summary>
        /// Raising this after AddActivity makes the service complete the activity and move focus
        /// on.
        /// </summary>
        event EventHandler Completed;

        void Focus();
        void Unfocus();
        void Complete();

        bool IsFocused { get; }
        bool IsCompleted { get; }
        /// <summary>
        /// Chooses which countdown runs while the activity has focus: true arms the session
        /// timeout, false the idle timeout.
        /// </summary>
        bool HasTimer { get; }

    }
}
