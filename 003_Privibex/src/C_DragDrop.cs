using System.Windows.Forms;

namespace Privibex
{
    /// <summary>
    /// Klasse dient zum Definieren von Konstanten fuer den Drag und Drop Support.
    /// </summary>
    class C_DragDrop
    {
        // Maustaste und Tastatur - Status
        public const int LEFT_MOUSE_BUTTON_DOWN = 1;
        public const int RIGHT_MOUSE_BUTTON_DOWN = 2;
        public const int SHIFT_KEY_DOWN = 4;
        public const int CTRL_KEY_DOWN = 8;
        public const int MIDDLE_MOUSE_BUTTON_DOWN = 16;
        public const int ALT_KEY_DOWN = 32;

        // Vordefinierte return Werte fuer Drag Drop
        public const int DROPEFFECT_BETWEEN_CHILDS = 8;
        public const int DROPEFFECT_TO_CHILD = 16;
        public const int DROPEFFECT_INDIKATOR = 32;
        public const int DROPEFFECT_CHART_VIEW = 64;
    }
}
