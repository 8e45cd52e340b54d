/*
 * Records every Trace message written while an instance is alive, so tests can search the lines.
 * It registers itself when constructed and unregisters in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Collects what the application logs through Trace while it is alive.
    /// </summary>
    internal sealed class LogCapture : TraceListener, IDisposable
    {
        public readonly List<string> Lines = new List<string>();

        public LogCapture()
        {
            Trace.Listeners.Add(this);
        }

        public override void Write(string message)
        {
            // Write and WriteLine each add a separate entry, so tests search the lines with
            // Contains.
            Lines.Add(message);
        }

        public override void WriteLine(string message)
        {
            Lines.Add(message);
        }

        protected override void Dispose(bool disposing)
        {
            Trace.Listeners.Remove(this);
            base.Dispose(disposing);
        }
    }
}
