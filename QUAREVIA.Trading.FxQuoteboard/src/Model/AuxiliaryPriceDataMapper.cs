/*
 * Turns one data row into an AuxiliaryPriceData by reading four columns by position. If reading
 * throws an argument, index, operation or cast exception, the error is logged and the shared Empty
 * instance is returned instead of the exception.
 */
using System;

using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Service.CdpClientContract;

namespace QUAREVIA.Trading.FxQuoteboard.Model
{
	/// <summary>
	/// Creates a <see cref="AuxiliaryPriceData"/> instance using a <see cref="IDataRow"/> instance.
	/// </summary>
	internal sealed class AuxiliaryPriceDataMapper : IDataMapper<AuxiliaryPriceData>
	{
		/// <summary>
		/// Gets noop empty instance.
		/// </summary>
		public AuxiliaryPriceData Empty
		{
			get { return AuxiliaryPriceData.Empty; }
		}

		/// <summary>
		/// Creates a new <see cref="AuxiliaryPriceData"/> instance.
		/// </summary>
		/// <param name="dataRow">Data row.</param>
		public AuxiliaryPriceData Create(IDataRow dataRow)
		{
			try
			{
				QUAREVIAUtils.VerifyArgumentNotNull(dataRow, "dataRow");

				// Column positions must match the order of labels in the subscription list that
				// AuxiliaryPriceOutput passes together with this mapper: net change, its formatted
				// text, ask, bid.
				double? netChange = dataRow.AsNullableDouble(0);
				string formattedNetChange = dataRow.AsString(1);
				double? ask = dataRow.AsNullableDouble(2);
				double? bid = dataRow.AsNullableDouble(3);

				return new AuxiliaryPriceData(netChange, formattedNetChange, ask, bid);
			}
			catch (ArgumentNullException ex)
			{
				Log.Error(ex, "[AuxiliaryPriceDataMapper.Create] Argument is null: dataRow.");
			}
			catch (ArgumentOutOfRangeException ex)
			{
				Log.Error(ex, "[AuxiliaryPriceDataMapper.Create] Error has occurred while getting data from the row: invalid index.");
			}
			catch (InvalidOperationException ex)
			{
				Log.Error(ex, "[AuxiliaryPriceDataMapper.Create] Error has occurred while getting data from the row.");
			}
			catch (InvalidCastException ex)
			{
				Log.Error(ex, "[AuxiliaryPriceDataMapper.Create] Error has occurred while getting data from the row: invalid cast.");
			}

			// Reached only after one of the four caught exceptions has been logged.
			return Empty;
		}
	}
}
