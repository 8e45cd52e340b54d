using System;

namespace QUAREVIA.Monitor.Model.Data
{
    /// <summary>
    /// Thrown when the monitor's model cannot do what it was asked, such as subscribe an output.
    /// </summary>
    public class MonitorModelException : Exception
    {
        #region Constructors

        public MonitorModelException(string message)
            : base(message)
        {
        }

        #endregion
    }
}
