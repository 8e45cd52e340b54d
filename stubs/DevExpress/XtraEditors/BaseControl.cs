// Stand-in for the commercial DevExpress XtraEditors BaseControl (the suite can't be had here):
// the base of the editor controls, a plain WinForms control.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The base of the editor controls.
    /// </summary>
    public class BaseControl : Control
    {
    }
}
