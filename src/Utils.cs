using System;
using System.Diagnostics;
using System.Media;

namespace GobFlashUI
{
    public static class Utils
    {
        /// <summary>
        /// A short beep when an operation ends.
        /// </summary>
        public static void beepDone()
        {
            SystemSounds.Beep.Play();
        }
    }

    /// <summary>
    /// Writes the screens' trace lines to the trace listeners (the debugger's output window).
    /// </summary>
    public class DebugTrace
    {
        public void traceOut(string format, object[] args)
        {
            Trace.WriteLine(string.Format(format, args));
        }
    }
}
