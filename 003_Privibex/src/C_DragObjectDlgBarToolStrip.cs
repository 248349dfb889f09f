/*
 * Hosts a `C_DragObjectDlgBar` in a tool strip; the property returns the hosted bar, or null if
 * the host holds another control type.
 */
using System.Windows.Forms;


namespace Privibex {
    class C_DragObjectDlgBarToolStrip : ToolStripControlHost {
        public C_DragObjectDlgBarToolStrip()
            : base(new C_DragObjectDlgBar()) {

        }

        public C_DragObjectDlgBar DragObjectDlgBar => Control as C_DragObjectDlgBar;
    }
}
