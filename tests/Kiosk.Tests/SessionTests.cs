/*
 * Exercises SessionService focus handling and its timeout with ISessionActivity doubles. The
 * activities first, idle and second are added in that order, with idle as IdleActivity.
 * GetActivity<T> focuses the matching activity. Completing or finishing one moves focus to the
 * next uncompleted activity, or to idle when none is left. The timeout test checks the warning
 * countdown, that ActivityDetected restarts it, and the reset to idle after a timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Service.Configuration;
using Service.Session;
using Xunit;

namespace Kiosk.Tests
{
    public class SessionTests
    {
        public interface IFirstDouble : ISessionActivity { }
        public interface ISecondDouble : ISessionActivity { }

        /// <summary>
        /// Each double starts completed and becomes uncompleted only when focused. Finish raises
        /// Completed as a real activity would, while Complete only sets the flag.
        /// </summary>
        public class ActivityDouble : ISessionActivity
        {
            public event EventHandler Completed;
            public bool IsFocused { get; private set; }
            public bool IsCompleted { get; private set; } = true;
            public bool HasTimer { get; init; } = true;
            public void Focus() { IsFocused = true; IsCompleted = false; }
            public virtual void Unfocus() { IsFocused = false; }
            public void Complete() { IsCompleted = true; }
            public void Finish() => Completed?.Invoke(this, EventArgs.Empty);
        }
        public class IdleDouble : ActivityDouble
        {
            /// <summary>
            /// Marks itself completed on unfocus, so the idle activity never counts as pending
            /// work.
            /// </summary>
            public override void Unfocus() { base.Unfocus(); Complete(); }
        }
        public class FirstDouble : ActivityDouble, IFirstDouble { }
        public class SecondDouble : ActivityDouble, ISecondDouble { }

        private readonly FirstDouble first = new FirstDouble();
        private readonly IdleDouble idle = new IdleDouble { HasTimer = false };
        private readonly SecondDouble second = new SecondDouble();

        private SessionService StartSession(int sessionTimeout)
        {
            var repository = TestDatabase.NewRepository();
            var configuration = new ConfigurationService("TEST", repository);
            // The timeout in seconds is saved and reloaded before the session reads it.
            configuration.SaveToDB("SessionTimeout", sessionTimeout.ToString());
            configuration.LoadFromDB();

            var session = new SessionService(configuration);
            session.AddActivity(first);
            session.AddActivity(idle);
            session.IdleActivity = idle;
            session.AddActivity(second);
            session.Start();
            return session;
        }

        [Fact]
        public void GetActivity_FocusesFirstMatch_AndComplete_MovesToNextUncompletedThenIdle()
        {
            var session = StartSession(120);
            Assert.True(idle.IsFocused);

            Assert.Same(first, session.GetActivity<IFirstDouble>());
            Assert.Same(second, session.GetActivity<ISecondDouble>());
            Assert.True(second.IsFocused);
            Assert.False(first.IsFocused || idle.IsFocused);

            // Finishing second sends focus back to first, which is still uncompleted since it was
            // focused. Completing first then leaves only idle.
            second.Finish();
            Assert.True(first.IsFocused);
            session.Complete(first);
            Assert.True(idle.IsFocused);
            Assert.False(first.IsFocused || second.IsFocused);
            session.Stop();
        }

        [Fact]
        public void SessionTimeout_WarnsAndTimesOut_AndActivityDetectedRestartsCount()
        {
            var session = StartSession(2);
            var warnings = new List<int>();
            var warned = new ManualResetEventSlim();
            var timedOut = new ManualResetEventSlim();
            session.SessionTimeoutWarning += (s, n) => { warnings.Add(n); warned.Set(); };
            session.SessionTimeout += (s, e) => timedOut.Set();

            session.GetActivity<IFirstDouble>();
            // A 2-second timeout starts the counter at 2. After the warning, ActivityDetected puts
            // it back to 2.
            Assert.Equal(2, session.CurrentSessionCounter);
            Assert.True(warned.Wait(3000));
            Assert.False(timedOut.IsSet);
            session.ActivityDetected(this, "touch");
            Assert.Equal(2, session.CurrentSessionCounter);

            Assert.True(timedOut.Wait(4000));
            // The activities are reset right after the timeout event.
            Assert.True(SpinWait.SpinUntil(() => idle.IsFocused, 2000));
            // Each of the two countdowns warns once, at 1 second left.
            Assert.Equal(new[] { 1, 1 }, warnings);
            Assert.True(first.IsCompleted);
            Assert.True(idle.IsFocused);
            session.Stop();
        }
    }
}
