using QUAREVIA.Framework.Core.Utility;
using System;

namespace QUAREVIA.Trading.FxQuoteboard.Model
{
	/// <summary>
	/// Provides auxiliary data.
	/// </summary>
	internal sealed class AuxiliaryPriceData
	{
		/// <summary>
		/// This is a shared mutable static; "empty" means all values are null and the formatted net
		/// change is an empty string, not null.
		/// </summary>
		public static AuxiliaryPriceData Empty = new AuxiliaryPriceData(null, string.Empty, null, null);

		public AuxiliaryPriceData(double? netChange, string formattedNetChange, double? ask, double? bid)
		{
			NetChange = netChange;
			FormattedNetChange = formattedNetChange;
			Ask = ask;
			Bid = bid;
		}

		/// <summary>
		/// Gets current net change.
		/// </summary>
		public double? NetChange { get; private set; }

		/// <summary>
		/// Gets current formattedNetChange.
		/// </summary>
		public string FormattedNetChange { get; private set; }

		/// <summary>
		/// Gets current Ask value.
		/// </summary>
		public double? Ask { get; private set; }

		/// <summary>
		/// Gets current Bid value.
		/// </summary>
		public double? Bid { get; private set; }

		public override int GetHashCode()
		{
			// Hashes the same four fields that Equals compares.
			return HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.SEED, NetChange), FormattedNetChange), Ask), Bid);
		}

		/// <summary>
		/// Performs equality check.
		/// </summary>
		/// <param name="obj">Object to compare with.</param>
		/// <returns><see langword="true"/> if current object equals to given <paramref name="obj"/>.</returns>
		public override bool Equals(object obj)
		{
			return Equals(obj as AuxiliaryPriceData);
		}

		/// <summary>
		/// Compares current object to given <paramref name="other"/> instance.
		/// </summary>
		/// <param name="other"><see cref="AuxiliaryPriceData" /> instance to compare with.</param>
		/// <returns><see langword="true"/> if current object equals to given <paramref name="other"/> instance.</returns>
		public bool Equals(AuxiliaryPriceData other)
		{
			if (other == null)
			{
				return false;
			}

			// Reference check before the field-by-field comparison. Doubles are compared with
			// DoubleUtility, not ==, so null and rounding are handled the same way on both sides.
			if (this == other)
			{
				return true;
			}

			return DoubleUtility.Compare(NetChange, other.NetChange) == 0
				&& FormattedNetChange == other.FormattedNetChange 
				&& DoubleUtility.Compare(Ask, other.Ask) == 0
				&& DoubleUtility.Compare(Bid, other.Bid) == 0;
		}
	}
}
