using System;
using System.Collections.Generic;

namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Event data that carries every key changed since the last notification.
    /// </summary>
    public class CumulativeEventArgs<T> : EventArgs
    {
        public CumulativeEventArgs(IEnumerable<T> changedKeys)
        {
            ChangedKeys = new HashSet<T>(changedKeys);
        }

        public ICollection<T> ChangedKeys { get; }
    }
}
