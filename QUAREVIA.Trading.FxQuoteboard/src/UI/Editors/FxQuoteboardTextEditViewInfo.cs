using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace QUAREVIA.Trading.FxQuoteboard.UI.Editors
{
	/// <summary>
	/// ViewInfo for <see cref="FxQuoteboardTextEdit"/>.
	/// </summary>
	internal sealed class FxQuoteboardTextEditViewInfo : TextEditViewInfo
	{
		/// <summary>
		/// Adds nothing to the base; it exists so that base.OwnerControl can be read from outside
		/// through this type.
		/// </summary>
		public FxQuoteboardTextEditViewInfo(RepositoryItem item) : base(item)
		{ }

		/// <summary>
		/// Gets owner control.
		/// </summary>
		public BaseControl OwnerControl
		{
			get
			{
				// Re-exposes the base member as public, so an editor can reach its owner control
				// from its ViewInfo.
				return base.OwnerControl;
			}
		}
	}
}
