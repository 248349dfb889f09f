/*
 * Contracts for passing line and column positions: one reports them, one is told of changes, and
 * one accepts a reporter.
 */
using RalvoZa.SourceCodeEdit;
using RalvoZa.SourceCodeEdit.Document;

namespace Privibex.Controls
{
    public interface I_LineCol
    {
        int GetLine();
        int GetCol();
    }

    public interface I_LineColChanged
    {
        void LineColChanged( int iLine_, int iCol_ );
    }

    public interface I_LineColReceiver
    {
        void ReceiveLineCol( I_LineCol LineCol_ );
    }
}
