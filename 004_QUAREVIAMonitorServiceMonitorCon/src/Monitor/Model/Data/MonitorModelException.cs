using System;

namespace QUAREVIA.Monitor.Model.Data
{
    /// <summary>
    /// Thrown when the monitor's model cannot do what it was asked, such as subscribe an output.
    /// </summary>
    public class MonitorModelException : Exception
    {
        public MonitorModelException(string message)
            : base(message)
        {
        }

        public MonitorModelException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
