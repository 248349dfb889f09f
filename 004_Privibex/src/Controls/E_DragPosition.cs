using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Privibex.Controls
{
    ///<summary>
    /// legt die drei möglichen Positionen des Mauszeigers (MausPosition) bei To-Das-auf-und-zuziehen fest.
    /// OboveChild    = oberhalb des aktuellen Wurzelknotens auf den To-Das wurde gezogen
    /// UnderChild    = unterhalb des aktuellen Wurzelknotens
    /// OnItem        = Wurzelknoten direkt getroffen, dann sollte Zweig aufgespalten werden
    ///</summary>

    public enum E_DragPosition
    {
        OboveChild          = 0,
        UnderChild          = 1,
        OnItem              = 2,

        // The same three positions under the names the tree controls and items use
        Before = OboveChild, Top = OboveChild, DD_BEFORE = OboveChild, E_ABOVE = OboveChild, Left = OboveChild,
        After = UnderChild, Below = UnderChild, DD_AFTER = UnderChild, E_UNDER = UnderChild, Right = UnderChild,
        Into = OnItem, Child = OnItem, DD_INSIDE = OnItem
    }
}
