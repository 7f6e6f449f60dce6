/*
 * Tracks session activities and runs two one-second countdowns that raise timeout events. Start
 * reads the timeouts from configuration, hooks the timer and focuses IdleActivity. After that,
 * activities are added with AddActivity and given focus through GetActivity, Complete or the
 * timeout reset. The focused activity decides which countdown runs: one with HasTimer arms the
 * session counter, anything else arms the idle counter, and the other counter is zeroed. Each tick
 * counts down whichever counter is above zero and raises warnings, then SessionTimeout (which
 * completes every activity and returns focus to IdleActivity) or SessionIdleTimeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Timers;
using Service.Configuration;
using NLog;

namespace Service.Session
{
    public class SessionService : ISessionService
    {
        private readonly static string SERVICE_NAME = "Session Service";
        private readonly static Logger logger = LogManager.GetCurrentClassLogger();

        public event EventHandler SessionTimeout;
        public event EventHandler<int> SessionTimeoutWarning;
        public event EventHandler SessionIdleTimeout;
        public event EventHandler<string> SessionActivityDetected;
        public event EventHandler<ActivityAlert> SessionActivityAlert;
        public event EventHandler ServiceStarted;
        public event EventHandler DebugStatusEvent;

        //data
        private Timer timer;
        private IConfigurationService configurationService;
        /// <summary>
        /// Session countdown length in seconds, read from the SessionTimeout setting (default 120)
        /// by Start and SessionTimeoutUpdate.
        /// </summary>
        public int sessionTimeout;
        /// <summary>
        /// Idle countdown length in seconds, read from the ScreenSaverTimeout setting (default
        /// 180), only by Start.
        /// </summary>
        public int sessionIdleTimeout;
        /// <summary>
        /// Remaining-seconds threshold at or below which a tick raises SessionTimeoutWarning.
        /// </summary>
        int sessionWarningTimeout = 10;
        /// <summary>
        /// Kept in the order added; GetActivity returns the first match and Complete hands focus to
        /// the first uncompleted entry.
        /// </summary>
        private List<ISessionActivity> activities;

        //props
        public int CurrentSessionCounter { get; private set; }
        public int CurrentIdleTimerCounter { get; private set; }
        /// <summary>
        /// Fallback focus target; it must be set before Start, ResetActivities, or a Complete that
        /// leaves nothing to focus, because SwitchFocus dereferences it.
        /// </summary>
        public ISessionActivity IdleActivity { get; set; }

        /// <summary>
        /// String form of the activity most recently given focus by SwitchFocus.
        /// </summary>
        public string CurrentActivity;
        /// <summary>
        /// When true, every tick and every focus change raises DebugStatusEvent.
        /// </summary>
        public bool isDebugMode;

        //ctor
        public SessionService(IConfigurationService configurationService)
        {
            activities = new List<ISessionActivity>();

            // The interval is in milliseconds, so each tick is one second of both countdowns. With
            // no SynchronizingObject set, Elapsed runs on a thread-pool thread, so the timeout
            // events are raised there.
            timer = new Timer(1000);

            this.configurationService = configurationService;

        }

        //msgs
        public void Stop()
        {
            logger.Info("Session Service Stopped - Timer Stopped");

            // Removes the handler that Start adds, so a later Start does not subscribe it twice.
            this.timer.Elapsed -= MainTimerElapsed;
            timer.Stop();

            // Completes and unfocuses all activities but does not refocus IdleActivity, and both
            // counters keep their values.
            this.StopActivities();
        }

        public void Start()
        {
            sessionTimeout = configurationService.GetValue("SessionTimeout", 120);
            sessionIdleTimeout = configurationService.GetValue("ScreenSaverTimeout", 180);

            logger.Info($"SessionService Start - Timeout: {sessionTimeout} IdleTimeout: {sessionIdleTimeout} - Starting clock");

            this.timer.Elapsed += MainTimerElapsed;
            timer.Start();

            // Without this call both counters stay at zero on a first Start, so the ticks would do
            // nothing.
            this.SwitchFocus(this.IdleActivity);

            ServiceStarted?.Invoke(this, EventArgs.Empty);
        }

        public void SessionTimeoutUpdate()
        {
            // Only the length changes; a countdown already running keeps its value until the next
            // ResetSessionTimer or SwitchFocus.
            sessionTimeout = configurationService.GetValue("SessionTimeout", 120);
        }

        public void AddActivity(ISessionActivity activity)
        {
            this.activities.Add(activity);
            // An activity that raises Completed itself is routed through Complete, which hands
            // focus on.
            activity.Completed += Activity_Completed;
        }
        private void Activity_Completed(object sender, EventArgs e)
        {
            // The cast requires the sender to be an ISessionActivity; any other sender throws
            // InvalidCastException.
            ISessionActivity activity = (ISessionActivity)sender;

            Complete(activity);
        }

        public T GetActivity<T>(bool switchFocus=true) where T : ISessionActivity
        {
            return (T)this.GetActivity(typeof(T), switchFocus);
        }

        public ISessionActivity GetActivity(Type type, bool switchFocus = true) 
        {
            logger.Info($"SessionService GetActivity - Retreiving Activity of Type {type}");

            // GetInterfaces lists only interfaces, so type must be an interface the activity
            // implements, and a class type never matches.
            var act = this.activities.Where(x => x.GetType().GetInterfaces().Contains(type)).FirstOrDefault() ;

            if (act == null)
                return null;

            // Retrieving an activity that is already focused leaves the counters alone, whereas
            // SwitchFocus would rearm them.
            if (!act.IsFocused)
            {
                if (switchFocus)
                    this.SwitchFocus(act);
                else
                    logger.Info($"SessionService GetActivity - {type} Retrieved w/o switching focus (switchFocus=false)");
            }
            else
            {
                logger.Info($"SessionService GetActivity - {type} Retrieved w/o switching focus (IsFocused=true)");
            }

            return act;
        }

        public void ActivityDetected(object sender, string message)
        {
            logger.Info($"SessionService: Activity Detected from {sender.GetType()}, Resetting Timer (Message:{message})");

            SessionActivityDetected?.Invoke(this, message);

            // Any reported activity rearms the countdown for whatever is focused, which pushes
            // back both the warnings and the timeouts.
            this.ResetSessionTimer();
        }

        public void ActivityAlert(string subject, string body="")
        {
            if (SessionActivityAlert != null)
                SessionActivityAlert(this, new ActivityAlert { Subject = subject, Body = body });
        }

        private void MainTimerElapsed(object sender, EventArgs e)
        {
            // With sessionTimeout 120 the counter goes from 120 to 0 over 120 ticks. Ticks landing
            // on 10 down to 1 raise a warning carrying that value, and the tick landing on 0
            // raises SessionTimeout. A zero counter is skipped, which is how StopSessionTimer and
            // an untimed focus switch it off.
            if (this.CurrentSessionCounter > 0)
            {
                Trace.WriteLine("SessionCounter " + this.CurrentSessionCounter + "/" + sessionTimeout);

                this.CurrentSessionCounter--;

                if (this.CurrentSessionCounter < 1)
                {
                    this.SessionTimeout?.Invoke(this, EventArgs.Empty);

                    // Raised before this reset, so subscribers still see the activities unchanged;
                    // the reset then refocuses IdleActivity, which arms a counter again.
                    ResetActivities();

                    logger.Warn(SERVICE_NAME + " - SessionTimeoutElapsed - Session Timeout has occurred, firing session timeout event");
                }
                else if (this.CurrentSessionCounter <= sessionWarningTimeout)
                {
                    this.SessionTimeoutWarning?.Invoke(this, this.CurrentSessionCounter);
                }
            }
            // The idle countdown fires once and is not rearmed here; it stays at zero until a
            // reset or focus change sets it.
            if (this.CurrentIdleTimerCounter > 0)
            {
                Trace.WriteLine("SessionIdleCounter " + this.CurrentIdleTimerCounter + "/" + sessionIdleTimeout);

                this.CurrentIdleTimerCounter--;

                if (this.CurrentIdleTimerCounter < 1)
                {
                    this.SessionIdleTimeout?.Invoke(this, EventArgs.Empty);

                    logger.Warn(SERVICE_NAME + " - SessionIdleTimeout - Session Idle Timeout has occurred, firing session idle timeout event");
                }
            }

            if (this.isDebugMode)
                this.DebugStatusEvent?.Invoke(this, EventArgs.Empty);

        }

        public void ResetSessionTimer()
        {
            logger.Info($"SessionService ResetSessionTimer - Current session {this.CurrentSessionCounter}/{this.sessionTimeout} seconds remaining");

            // If nothing in the list is focused, including when the focused activity was never
            // added, the idle countdown is chosen.
            var activity = this.activities.Where(x => x.IsFocused).FirstOrDefault();

            // Only one countdown is armed: a timed focus gets sessionTimeout seconds with idle
            // off, anything else gets sessionIdleTimeout with the session counter off.
            if (activity != null && activity.HasTimer)
            {
                this.CurrentSessionCounter = sessionTimeout;
                this.CurrentIdleTimerCounter = 0;
            }
            else
            {
                this.CurrentIdleTimerCounter = sessionIdleTimeout;
                this.CurrentSessionCounter = 0;
            }
        }

        public void StopSessionTimer()
        {
            // Halts the session countdown without raising SessionTimeout, since ticks skip a zero
            // counter; the idle counter is not touched.
            this.CurrentSessionCounter = 0;
        }

        public void ResetActivities()
        {
            StopActivities();
            // Refocusing IdleActivity also rearms a counter through SwitchFocus.
            SwitchFocus(this.IdleActivity);
        }

        private void StopActivities()
        {
            Trace.WriteLine(ToString());

            // Each activity is completed only if not already completed and unfocused only if
            // focused, so a repeated call skips work already done.
            this.activities.ForEach(x => {
                if (!x.IsCompleted)
                    x.Complete();

                if (x.IsFocused)
                    x.Unfocus();
            });
        }

        public void Complete(ISessionActivity sessionActivity, Type nextFocus = null)
        {
            sessionActivity.Complete();
            sessionActivity.Unfocus();

            // Focus moves on only when this completion leaves nothing focused; completing an
            // unfocused activity leaves the current focus and counters as they were.
            if (!this.activities.Where(x => x.IsFocused).Any())
            {
                // Chooses the first uncompleted activity in the order added: with A already
                // completed, completing focused B in A, B, C moves focus to C.
                var next = this.activities.Where(x => !x.IsCompleted).FirstOrDefault();
                if (next != null)
                {
                    this.SwitchFocus(next);
                    return;
                }

                this.SwitchFocus(this.IdleActivity);
            }
        }

        private void SwitchFocus(ISessionActivity sessionActivity)
        {
            logger.Info($"SessionService SwitchFocus - Setting Focus to {sessionActivity.GetType()}");

            if (!sessionActivity.IsFocused)
            {
                // Clears focus from every listed activity first, so the new one is the only listed
                // activity with focus.
                this.activities.ForEach(x => { if (x.IsFocused) x.Unfocus(); });

                sessionActivity.Focus();
                this.CurrentActivity = sessionActivity.ToString();

                if (isDebugMode)
                    this.DebugStatusEvent?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                logger.Info($"SessionService SwitchFocus - {sessionActivity.GetType()} already has focus");
            }

            // Counters are rearmed even when focus did not change, so refocusing an activity
            // restarts its countdown.
            if (!sessionActivity.HasTimer)
            {
                //timer disabled - for activities wihtout timers, never switch to the idle activity
                logger.Info($"SessionService SwitchFocus - " + sessionActivity.GetType() + " Does not have timer - disabling SessionTimeout");

                this.CurrentIdleTimerCounter = sessionIdleTimeout;
                this.CurrentSessionCounter = 0;
            }
            else
            {
                logger.Info($"SessionService SwitchFocus - " + sessionActivity.GetType() + " Has timer - resetting SessionTimeout");

                // ResetSessionTimer looks the focused activity up in the list; if sessionActivity
                // was never added, it arms the idle counter instead.
                this.ResetSessionTimer();
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendLine($"SessionService - Timer Running: {timer.Enabled} Timeout: {this.sessionTimeout}");

            // Focused activities come first, then uncompleted before completed, because false
            // sorts before true.
            activities.OrderByDescending(x => x.IsFocused).ThenBy(x => x.IsCompleted).ToList().ForEach(x =>
            {
                sb.AppendLine($"{x.GetType()}: Focused: {x.IsFocused} IsCompleted: {x.IsCompleted}");
            });

            return sb.ToString();
        }
    }
}
