// Stand-in for the commercial DevExpress XtraEditors RepositoryItem: an editor's settings, with the
// control that owns them.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// An editor's settings and the control that owns them.
    /// </summary>
    public class RepositoryItem
    {
        public BaseControl OwnerEdit { get; set; }
    }
}
