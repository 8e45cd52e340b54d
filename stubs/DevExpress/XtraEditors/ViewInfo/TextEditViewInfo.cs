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
        private readonly RepositoryItem _item;

        public TextEditViewInfo(RepositoryItem item)
        {
            _item = item;
        }

        /// <summary>
        /// Gets the control that owns the editor's repository item.
        /// </summary>
        protected BaseControl OwnerControl
        {
            get { return _item.OwnerEdit; }
        }
    }
}
