// Stand-in for the commercial DevExpress XtraEditors TextEditViewInfo: what a text editor draws,
// made from its repository item.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>
    /// The view information of a text editor.
    /// </summary>
    public class TextEditViewInfo
    {
        public TextEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; }

        /// <summary>
        /// Gets the control that owns the editor's repository item.
        /// </summary>
        protected BaseControl OwnerControl
        {
            get { return Item.OwnerEdit; }
        }
    }
}
