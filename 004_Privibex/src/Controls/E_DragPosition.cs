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
        OnItem              = 2
    }
}
