/*
 * Maps each part number to the example that shows it and runs the example named by the first
 * command-line argument. Main returns 1 with a usage line for a missing or unknown part, and 0
 * after the example returns.
 */
using System;
using System.Collections.Generic;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Runs the short example of the part named by the first argument.
    /// </summary>
    internal static class Program
    {
        #region Fields

        /// <summary>
        /// Keys must match exactly, so "3" does not find "003"; SortedDictionary lists them in
        /// order in the usage message.
        /// </summary>
        private static readonly SortedDictionary<string, Action<string[]>> _examples = new SortedDictionary<string, Action<string[]>>
        {
            { "001", SpreadMatrixWrapperExample.Run },
            { "002", TestMocksExample.Run },
            { "003", FxQuoteboardExample.Run },
            { "004", MonitorControllerExample.Run },
            { "005", IMDomainDataExample.Run },
            { "006", VisualParametersExample.Run },
            { "007", DataAccessLayerContractExample.Run },
        };

        #endregion

        #region Entry point

        private static int Main(string[] args)
        {
            Action<string[]> run;
            // The length test comes first, so an empty args array never reaches args[0].
            if (args.Length == 0 || !_examples.TryGetValue(args[0], out run))
            {
                Console.Error.WriteLine("usage: QUAREVIA.Example.exe PART; known parts: {0}", string.Join(", ", _examples.Keys));
                return 1;
            }
            // The full array is passed on, part key included.
            run(args);
            return 0;
        }

        #endregion
    }
}
