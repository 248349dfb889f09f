/*
 * Declares MenuDelegate, a delegate type for parameterless methods returning nothing.
 */
using System.Windows.Forms;

namespace Privibex.Controls
{
    public delegate void MenuDelegate();
}
