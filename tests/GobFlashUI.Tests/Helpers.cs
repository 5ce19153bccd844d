using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GOBFlashUI.Controller;
using Mototrbo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GobFlashUI.Tests
{
    /// <summary>
    /// A stand-in radio (stubs/RadioSimulator) in its own process, with the lines it prints.
    /// </summary>
    internal sealed class Radio : IDisposable
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();

        public Radio(string address, params string[] settings)
        {
            Address = address;
            // Settings are joined with spaces and not quoted, so each must be a single token, such
            // as --id followed by its value.
            _process = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(Folder, "RadioSimulator.exe") + "\" --address " + address + " " + string.Join(" ", settings))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true, RedirectStandardError = true
            });
            // Both streams feed one list, and the handlers run on other threads while tests read
            // it, which is why it is locked. The null Data that marks the end of a stream is
            // dropped.
            DataReceivedEventHandler print = (sender, e) => { if (e.Data != null) lock (_lines) _lines.Add(e.Data); };
            _process.OutputDataReceived += print;
            _process.ErrorDataReceived += print;
            _process.BeginErrorReadLine();
            _process.BeginOutputReadLine();
            // The constructor returns only once the simulator has printed a line containing " on "
            // and its address. Otherwise it throws TimeoutException after 10 s.
            WaitForLine(" on " + address);
        }

        public string Address { get; private set; }

        /// <summary>
        /// Counts matching lines instead of testing for presence, so tests can check that something
        /// happened exactly once or twice.
        /// </summary>
        public int Printed(string text)
        {
            lock (_lines)
                return _lines.Count(line => line.Contains(text));
        }

        public void WaitForLine(string text, int seconds = 10)
        {
            try
            {
                Wait.Until(() => Printed(text) > 0, seconds);
            }
            catch (TimeoutException)
            {
                // The rethrown message joins every captured line with " | ", so a failing test
                // shows what the simulator did print.
                lock (_lines)
                    throw new TimeoutException("The radio at " + Address + " did not print \"" + text + "\": " + string.Join(" | ", _lines));
            }
        }

        /// <summary>
        /// The radio's details, read as the program reads them.
        /// </summary>
        public RadioInfo Info()
        {
            // Only the address is set here; the rest is left to GetCurrentRadioInfo.
            var radio = new RadioInfo { LocalIPAddress = IPAddress.Parse(Address) };
            XcmpController.Instance.GetCurrentRadioInfo(radio);
            return radio;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit(5000);
        }
    }

    internal static class Wait
    {
        /// <summary>
        /// Keeps this thread's windows working while it waits.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds)
        {
            // The condition is checked before the deadline, so one that is already true returns at
            // once even with zero seconds. Otherwise it is re-checked about every 20 ms.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("Still waiting after " + seconds + " s.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Only instance fields declared on the runtime type are searched, not private fields
            // of base classes. A wrong name makes GetField return null, and the call then fails
            // with NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }

    /// <summary>
    /// The statuses that XcmpController reports, answered as the screens answer them.
    /// </summary>
    internal sealed class StatusLog
    {
        private readonly List<Status> _statuses = new List<Status>();
        private readonly Action<Status> _answer;

        public StatusLog(Action<Status> answer = null)
        {
            _answer = answer;
        }

        /// <summary>
        /// The status is stored before the answer runs, so an answer that calls Count already sees
        /// it. The answer itself runs outside the lock.
        /// </summary>
        public void Callback(Status status)
        {
            lock (_statuses)
                _statuses.Add(status);
            if (_answer != null)
                _answer(status);
        }

        public int Count(Status status)
        {
            lock (_statuses)
                return _statuses.Count(s => s == status);
        }

        /// <summary>
        /// With times 2 this waits for the second report of the same status, as in the two-stage
        /// flash.
        /// </summary>
        public void WaitFor(Status status, int seconds, int times = 1)
        {
            Wait.Until(() => Count(status) >= times, seconds);
        }
    }
}
