using System;
using System.Diagnostics;

namespace GobFlashUI
{
    public static class Utils
    {
        /// <summary>
        /// A short beep when an operation ends. (SystemSounds would hold a pool thread for good
        /// under Mono on a machine without a sound card.)
        /// </summary>
        public static void beepDone()
        {
            Console.Beep();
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
