/*
 * Abstract base for chart adjustment items that carry an on/off flag and a text slot for
 * interpreter errors. The flag starts true and is saved in two ways: through ISerializable after
 * the base data, and through the buffer pair together with Name.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable()]
	internal abstract class C_ChartAdjustments : C_TradingSystemItem, ISerializable
	{
		protected bool			mb_Active;
		/// <summary>
		/// Neither save path writes this text, so every constructor, including the deserializing
		/// one, leaves it empty.
		/// </summary>
		[NonSerialized()] protected string m_InterpreterErrorText = "";
		
		//ConstructorenDestructorenPublic
		public C_ChartAdjustments(string ResourceStringId_, E_TradingSystemType eKey_) : base(ResourceStringId_, eKey_)
		{
			mb_Active = true;
		}		
		public C_ChartAdjustments(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_) : base (info_, context_)
		{
			// The key must match the one written in GetObjectData.
			mb_Active = info_.GetBoolean("mb_Active");
		}

		//MethodenPublic
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("mb_Active", mb_Active);
		}

		//EigenschaftenPublic
		/// <summary>
		/// Ermöglicht den Zugriff auf die Fehlerausgabe des Interpreters
		/// </summary>
		public string InterpreterErrorText
		{
			//GetAccess
			get
			{
				return m_InterpreterErrorText;
			}
			//SetAccess
			set
			{
				m_InterpreterErrorText = value;
			}
			
		}
		/// <summary>
		/// Gibt an ob die Anpassung aktiv ist
		/// </summary>
		public bool IsActive
		{
			get
			{
				return mb_Active;
			}
			set
			{
				mb_Active = value;
			}
		}

		//Methoden
		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_ChartAdjustmentsFactory.GetFactory();
		}
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(Name);
			// DataFromBuffer reads in this same order, string then boolean, so the two methods
			// must change together.
			rBuffer_.Write(mb_Active);
		}
		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			 Name = rBuffer_.ReadString();
			 mb_Active = rBuffer_.ReadBoolean();
		}
	}
}
