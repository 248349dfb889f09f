/*
 * Declares twenty-five integer constants for interpreter internal errors, numbered 1 to 25, with
 * each value matching the four-digit number in its name.
 */
namespace Privibex
{
  public class C_InterpreterDefines
  {
    /// <summary>
    /// These are compile-time constants, so any assembly that uses them embeds the values when it
    /// is built; changing a value here only affects code that is rebuilt, and a new entry continues
    /// the sequence after 25.
    /// </summary>
    public const int INTERPRETER_INTERNAL_ERROR_0001= 1;
    public const int INTERPRETER_INTERNAL_ERROR_0002= 2;
    public const int INTERPRETER_INTERNAL_ERROR_0003= 3;
    public const int INTERPRETER_INTERNAL_ERROR_0004= 4;
    public const int INTERPRETER_INTERNAL_ERROR_0005= 5;
    public const int INTERPRETER_INTERNAL_ERROR_0006= 6;
    public const int INTERPRETER_INTERNAL_ERROR_0007= 7;
    public const int INTERPRETER_INTERNAL_ERROR_0008= 8;
    public const int INTERPRETER_INTERNAL_ERROR_0009= 9;
    public const int INTERPRETER_INTERNAL_ERROR_0010= 10;
    public const int INTERPRETER_INTERNAL_ERROR_0011= 11;
    public const int INTERPRETER_INTERNAL_ERROR_0012= 12;
    public const int INTERPRETER_INTERNAL_ERROR_0013= 13;
    public const int INTERPRETER_INTERNAL_ERROR_0014= 14;
    public const int INTERPRETER_INTERNAL_ERROR_0015= 15;
    public const int INTERPRETER_INTERNAL_ERROR_0016= 16;
    public const int INTERPRETER_INTERNAL_ERROR_0017= 17;

    public const int INTERPRETER_INTERNAL_ERROR_0018= 18;
    public const int INTERPRETER_INTERNAL_ERROR_0019= 19;
    public const int INTERPRETER_INTERNAL_ERROR_0020= 20;
    public const int INTERPRETER_INTERNAL_ERROR_0021= 21;
    public const int INTERPRETER_INTERNAL_ERROR_0022= 22;
    public const int INTERPRETER_INTERNAL_ERROR_0023= 23;
    public const int INTERPRETER_INTERNAL_ERROR_0024= 24;
    public const int INTERPRETER_INTERNAL_ERROR_0025= 25;
  }
}
