/*
 * Abstract base for global runtime variables: both constructors pass their arguments unchanged to
 * C_RuntimeVariable, one from a read buffer, the other from a name and two types.
 */
using System.Windows.Forms;

namespace Privibex
{
    public abstract class C_RuntimeVariableGlobal : C_RuntimeVariable
    {
        protected C_RuntimeVariableGlobal(I_SerializeRead rBuffer_,
          E_TradingSystemType eInterpreterVariableType_)
            : base(rBuffer_, eInterpreterVariableType_)
        {
        }

        protected C_RuntimeVariableGlobal(string pVarName_,
            E_TradingSystemType eInterpreterVariableType_,
            E_VariableTyp eVariableTyp_)
            : base(pVarName_, eInterpreterVariableType_, eVariableTyp_)
        {
        }

        /// <summary>
        /// Left empty, so initializing does nothing at this level.
        /// </summary>
        public override void Initialize()
        {
        }
    }
}
