using System;

using QUAREVIA.Market.Domain.Data;
using QUAREVIA.Trading.FxQuoteboard.Domain;

namespace QUAREVIA.Trading.FxQuoteboard.UIContract
{
	/// <summary>
	/// Specifies event data for the <see cref="FxQuoteboardView.OrderPlacementRequested"/>.
	/// </summary>
	public sealed class OrderPlacementRequestedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OrderPlacementRequestedEventArgs"/> class.
		/// </summary>
		/// <param name="dataSourceRowIndex">Row index in the data source. Can be negative.</param>
		/// <param name="orderSide">Order side.</param>
		/// <param name="action">Order placement action.</param>
		public OrderPlacementRequestedEventArgs(int dataSourceRowIndex, OrderSide orderSide,
			OrderPlacementAction action)
		{
			// The row index may be negative in add-rows mode, so handlers must not use it as a
			// list index before checking it.
			DataSourceRowIndex = dataSourceRowIndex;
			OrderSide = orderSide;
			Action = action;
		}

		/// <summary>
		/// Gets row index in the data source.
		/// </summary>
		/// <remarks>
		/// This property can be negative when the application works in the add rows mode and takes new symbol from the last row.
		/// </remarks>
		public int DataSourceRowIndex { get; private set; }

		/// <summary>
		/// Gets order side.
		/// </summary>
		public OrderSide OrderSide { get; private set; }

		/// <summary>
		/// Gets order placement action.
		/// </summary>
		public OrderPlacementAction Action { get; private set; }
	}
}
