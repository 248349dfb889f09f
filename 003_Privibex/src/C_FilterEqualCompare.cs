/*
 * Equality filter condition whose comparison of two expressions comes from the base class; this
 * type only fixes the kind to Filter_Equal.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    /// <summary>
    /// Filterbedingung bei der die Gleichheit zweier Ausdrücke
    /// geprüft wird.
    /// </summary>
    [Serializable]
    sealed class C_FilterEqualCompare : C_FilterValueValueCompare, ISerializable
    {
        public C_FilterEqualCompare()
            : base(E_TradingSystemType.Filter_Equal)
        {
        }
       
        /// <summary>
        /// Restores state entirely through the base constructor, since this type adds no fields.
        /// </summary>
        public C_FilterEqualCompare(SerializationInfo info_,
            StreamingContext context_)
            :base(info_, context_)
        {
            
        } // End of ctor
    } // end of class C_FilterEqualCompare
}
