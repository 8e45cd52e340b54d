using System;
using QUAREVIA.Trading.FxQuoteboard.Domain;

namespace QUAREVIA.Trading.FxQuoteboard.UIContract
{
	/// <summary>
	/// Specifies event data for the <see cref="FxQuoteboardView.OrderSizeChangeRequested"/>.
	/// </summary>
	public sealed class OrderSizeChangeRequestedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OrderSizeChangeRequestedEventArgs"/> class.
		/// </summary>
		/// <param name="dataSourceRowIndex">Row index in the data source. Can be negative.</param>
		/// <param name="orderSize">Requested order quantity.</param>
		/// <param name="icebergVisibleOrderSize">Requested visible quantity for an Iceberg order.</param>
		public OrderSizeChangeRequestedEventArgs(int dataSourceRowIndex, decimal orderSize, decimal icebergVisibleOrderSize)
		{
			// Values are stored as given with no range check; a negative row index is a valid
			// value that callers must handle.
			DataSourceRowIndex = dataSourceRowIndex;
			OrderSize = orderSize;
			IcebergVisibleOrderSize = icebergVisibleOrderSize;
		}

		/// <summary>
		/// Gets row index in the data source.
		/// </summary>
		/// <remarks>
		/// This property can be negative when the application works in the add rows mode and takes new symbol from the last row.
		/// </remarks>
		public int DataSourceRowIndex { get; private set; }

		/// <summary>
		/// Gets requested order quantity.
		/// </summary>
		public decimal OrderSize { get; private set; }

		/// <summary>
		/// Gets requested visible quantity for an Iceberg order.
		/// </summary>
		public decimal IcebergVisibleOrderSize { get; private set; }
	}
}
