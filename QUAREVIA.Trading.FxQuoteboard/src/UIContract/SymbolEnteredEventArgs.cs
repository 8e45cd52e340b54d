using System;

namespace QUAREVIA.Trading.FxQuoteboard.UIContract
{
	/// <summary>
	/// Specifies event data for the <see cref="FxQuoteboardView.SymbolEntered"/>.
	/// </summary>
	public sealed class SymbolEnteredEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SymbolEnteredEventArgs"/> class.
		/// </summary>
		/// <param name="symbol">User-entered symbol. Can be <see langword="null" /> if user clears a symbol.</param>
		/// <param name="dataSourceRowIndex">Row index in the data source. Can be negative.</param>
		public SymbolEnteredEventArgs(string symbol, int dataSourceRowIndex)
		{
			// A null symbol means the user cleared the symbol; handlers must treat null as a clear
			// request, not as an error.
			Symbol = symbol;
			DataSourceRowIndex = dataSourceRowIndex;
		}

		/// <summary>
		/// Gets user-entered symbol.
		/// </summary>
		/// <remarks>
		/// This property can be <see langword="null" /> if user clears a symbol.
		/// </remarks>
		public string Symbol { get; private set; }

		/// <summary>
		/// Gets row index in the data source.
		/// </summary>
		/// <remarks>
		/// This property can be negative when the application works in the add rows mode and takes new symbol from the last row.
		/// </remarks>
		public int DataSourceRowIndex { get; private set; }
	}
}
