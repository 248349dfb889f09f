/*
 * Callbacks an editor receives when a drag element is changed, deleted, given a child or replaced.
 * Each callback carries a change id, and editors subscribe to or drop updates one element at a
 * time.
 */
using System.Windows.Forms;
using Privibex.Controls;

namespace Privibex
{
    #region DragELementEditorInterface

    internal interface I_DragElementEditor
    {
        void DragElementChanged(C_DragElement rDragElement_,I_DragElementEditor pSender_,int iChangedID_);
        void DragElementDeleted(C_DragElement rDragElement_,int iLevel_,int iChangedID_);
        void ChildAdded(C_DragElement rParent_,C_DragElement rChild_,int iLevel_,int iChangedID_);
        void DragItemReplaced(C_DragElement rOldItem_,C_DragElement rNewItem_,int iChangedID_);


        bool RegisterForUpdate(C_DragElement rDragElement_);
        void UnRegisterForUpdate(C_DragElement rDragElement_);
    }

    #endregion // DragElementEditorInterface

}
