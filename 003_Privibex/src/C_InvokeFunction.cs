/*
 * Lets a script call a public .NET method by name. Link runs once, when the script is linked: it
 * checks that the first two arguments are constant strings naming a type and a method, and maps
 * each further argument's script type to a .NET type. It then finds the method with exactly that
 * signature and creates a result variable that matches the method's return type. ExecuteFunction
 * runs for each day index: it copies that day's argument values into the shared object array,
 * invokes the method with a null target as for a static method, and stores the returned value in
 * the call's result. Link must succeed first, because it sets m_MethodInfo and sizes
 * m_ParameterArray.
 */
using RalvoZa;
using System;
using System.Reflection;
using Privibex.Resources;

namespace Privibex
{
	internal class C_InvokeFunction : C_Interpreter_Function
	{
		/// <summary>
		/// Set by Link to the method found for the given name and argument types; ExecuteFunction
		/// invokes it on every call.
		/// </summary>
		private MethodInfo m_MethodInfo;
		/// <summary>
		/// Holds one slot per script argument after the class and method names, and is reused on
		/// every execution; it stays null when the call has only those two names, so the method is
		/// invoked with no arguments.
		/// </summary>
		private object[]			m_ParameterArray;

		public C_InvokeFunction() : base("Invoke", E_DragElementType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			mb_RegisterForResultChangesRecursiv = false;
		}

		public	bool Link(C_FunctionAndVariableList rFunctionAndVariableList_, C_Interpreter_ProcedureCall rProcedureCall_)
		{
			string rsError;

			// A call needs at least the class name and the method name; further arguments are
			// optional.
			if (rProcedureCall_.Count < 2)
			{
				rsError = C_RM.GetString("IDS_CLASS_METHOD_MISSING");
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_.GetLineCol(), rsError));
				return false;
			}
			
			// Both names must be string constants so that the type and method can be resolved
			// here, once, instead of on every day.
			if ((rProcedureCall_[0] is C_ValueString) == false)
			{
				rsError = C_RM.GetString("IDS_INVOKE_NO_CONST_CLASS_NAME");
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_[0].GetLineCol(), rsError));
				return false;
			}

			if ((rProcedureCall_[1] is C_ValueString) == false)
			{
				rsError = C_RM.GetString("IDS_INVOKE_NO_CONST_METHOD_NAME");
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_[1].GetLineCol(), rsError));
				return false;
			}

			string ClassName	= ((C_ValueString)rProcedureCall_[0]).GetStringValue(0);
			string MethodName	= ((C_ValueString)rProcedureCall_[1]).GetStringValue(0);

			// With throwOnError false, GetType returns null for an unknown name instead of
			// throwing; a name without an assembly part is searched only in the calling assembly
			// and mscorlib, for example "System.Math".
			Type T1 = System.Type.GetType(ClassName, false);
			if (T1 == null)
			{
				rsError = C_RM.Format("IDS_INVOKE_CLASS_NOT_FOUND", ClassName);
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_[0].GetLineCol(), rsError));
				return false;
			}

			Assembly Assem = System.Reflection.Assembly.GetAssembly(T1);

			if (Assem == null)
			{
				rsError = C_RM.Format("IDS_INVOKE_CLASS_NOT_FOUND", ClassName);
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_[0].GetLineCol(), rsError));
				return false;
			}

			// These two slots hold the class and method names, so script arguments sit in
			// m_Parameter from index 2 on; ExecuteFunction relies on this with its i+2 offset.
			GetParameter().Append(new C_Interpreter_VariableChar("ClassName"));
			GetParameter().Append(new C_Interpreter_VariableChar("Method"));
			// Builds a readable signature for the not-found message; for example, two real
			// arguments give "Max (Double, Double)".
			string rFunctionDeklaration = MethodName + " (";

			Type[] aTypes = null;
			if (rProcedureCall_.Count > 2)
			{
				m_ParameterArray = new Object[rProcedureCall_.Count-2];
				aTypes = new Type[rProcedureCall_.Count-2];
			}

			for(int i = 2; i < rProcedureCall_.Count; i++)
			{
				if (i > 2)
					rFunctionDeklaration += ", ";

				C_Interpreter_Expression aExpression = rProcedureCall_[i];

				// The .NET type chosen here must match the variable created for the slot;
				// indicators are passed as their Double value for the day and signals as a
				// Boolean. Slot names follow i+2, so the first script argument (i = 2) is named
				// V4.
				switch(aExpression.GetVarTyp())
				{
				case E_VariableTyp.BooleanTyp:   
					GetParameter().Append(new C_Interpreter_VariableBool("V" + (i+2).ToString()));
					aTypes[i-2] = Type.GetType("System.Boolean");
					rFunctionDeklaration += "Boolean";
					break;

				case E_VariableTyp.IntegerTyp:   
					GetParameter().Append(new C_Interpreter_VariableInt("V" + (i+2).ToString()));
					aTypes[i-2] = Type.GetType("System.Int32");
					rFunctionDeklaration += "Int32";
					break;

				case E_VariableTyp.RealTyp:   
					GetParameter().Append(new C_Interpreter_VariableReal("V" + (i+2).ToString()));
					aTypes[i-2] = Type.GetType("System.Double");
					rFunctionDeklaration += "Double";
					break;

				case E_VariableTyp.StringTyp:   
					GetParameter().Append(new C_Interpreter_VariableChar("V" + (i+2).ToString()));
					aTypes[i-2] = Type.GetType("System.String");
					rFunctionDeklaration += "String";
					break;

				case E_VariableTyp.IndicatorTyp:   
					GetParameter().Append(new C_Interpreter_VariableReal("V" + (i+2).ToString()));
					aTypes[i-2] = Type.GetType("System.Double");
					rFunctionDeklaration += "Double";
					break;

				case E_VariableTyp.SignalTyp:   
					GetParameter().Append(new C_Interpreter_VariableBool("V" + (i+2).ToString()));
					aTypes[i-2] = Type.GetType("System.Boolean");
					rFunctionDeklaration += "Boolean";
					break;

				// Any other argument type, such as a non-scalar value, ends linking with an error.
				default:
					rsError = C_RM.GetString("IDS_ONLY_SCALAR_PARAMS_ALLOWED");
					rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_[i].GetLineCol(), rsError));
					return false;
				}
			}
			rFunctionDeklaration += ")";

			// With no extra arguments the lookup needs a method without parameters; otherwise the
			// lookup needs an exact match of the parameter types collected above.
			if (aTypes == null)
				m_MethodInfo = T1.GetMethod(MethodName, Type.EmptyTypes);
			else
				m_MethodInfo = T1.GetMethod(MethodName, aTypes);

			if (m_MethodInfo == null || !m_MethodInfo.IsStatic)
			{
				rsError = C_RM.Format("IDS_FUNCTION_IN_CLASS_NOT_FOUND", rFunctionDeklaration, ClassName);
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_[1].GetLineCol(), rsError));
				return false;
			}

			ParameterInfo [] Params = m_MethodInfo.GetParameters();

			// This check rejects a method whose parameter count differs from the number of script
			// arguments, since the values passed would not match.
			if (Params.Length != rProcedureCall_.Count-2)
			{
				rsError = C_RM.Format("IDS_PARAMETER_COUNT_WRONG", MethodName, Params.Length, rProcedureCall_.Count-2);
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_.GetLineCol(), rsError));
				return false;
			}
			

			// Only Double, Int32, String, Boolean and Void returns are accepted; Void gets a real
			// result, which ExecuteFunction sets to NaN because Invoke returns null for it.
			if (m_MethodInfo.ReturnType.FullName == "System.Double")
				mp_ReturnValue = new C_Interpreter_VariableReal("Invoke");
			else if (m_MethodInfo.ReturnType.FullName == "System.Int32")
				mp_ReturnValue = new C_Interpreter_VariableInt("Invoke");
			else if (m_MethodInfo.ReturnType.FullName == "System.String")
				mp_ReturnValue = new C_Interpreter_VariableChar("Invoke");
			else if (m_MethodInfo.ReturnType.FullName == "System.Boolean")
				mp_ReturnValue = new C_Interpreter_VariableBool("Invoke");
			else if (m_MethodInfo.ReturnType.FullName == "System.Void")
				mp_ReturnValue = new C_Interpreter_VariableReal("Invoke");
			else
			{
				rsError = C_RM.Format("IDS_CANNOT_CONVERT_INVOKE_RETURN_TYPE", m_MethodInfo.ReturnType.FullName);
				rFunctionAndVariableList_.AddLinkError(new C_Interpreter_Error(rProcedureCall_.GetLineCol(), rsError));
				return false;
			}
			return true;
		}

		public	override void ExecuteFunction(int iDayIndex_, C_Interpreter_ProcedureCall rProcedureCall_)
		{
			// Called first so the parameter variables hold this day's values before they are read
			// below.
			rProcedureCall_.FillParameter(iDayIndex_);

			if (m_ParameterArray != null)
			{
				for(int i=0; i<m_ParameterArray.Length; i++)
				{
					// The offset of 2 skips the class-name and method-name slots filled in Link.
					switch(m_Parameter[i+2].GetVarTyp())
					{
					case E_VariableTyp.BooleanTyp:   
						m_ParameterArray[i] = m_Parameter[i+2].GetBoolValue(iDayIndex_);
						break;

					case E_VariableTyp.IntegerTyp:   
						m_ParameterArray[i] = m_Parameter[i+2].GetIntValue(iDayIndex_);
						break;

					case E_VariableTyp.RealTyp:   
						m_ParameterArray[i] = m_Parameter[i+2].GetDoubleValue(iDayIndex_);
						break;

					case E_VariableTyp.StringTyp:   
						m_ParameterArray[i] = m_Parameter[i+2].GetStringValue();
						break;

					case E_VariableTyp.IndicatorTyp:   
						m_ParameterArray[i] = m_Parameter[i+2].GetDoubleValue(iDayIndex_);
						break;

					case E_VariableTyp.SignalTyp:   
						m_ParameterArray[i] = m_Parameter[i+2].GetBoolValue(iDayIndex_);
						break;
					}
				}
			}

			try
			{
				Object aReturnValue = m_MethodInfo.Invoke(null, m_ParameterArray);
			
				// A null return, as from a void method, is stored as NaN.
				if (aReturnValue == null)
					rProcedureCall_.GetResult().SetDoubleValue(Double.NaN);
				else
				{
					// The result's type was chosen in Link from the method's return type, so each
					// unboxing cast here matches the returned object.
					switch(rProcedureCall_.GetResult().GetVarTyp())
					{
					case E_VariableTyp.BooleanTyp:   
						rProcedureCall_.GetResult().SetBoolValue((bool) aReturnValue);
						break;

					case E_VariableTyp.IntegerTyp:   
						rProcedureCall_.GetResult().SetIntValue((int) aReturnValue);
						break;

					case E_VariableTyp.RealTyp:   
						rProcedureCall_.GetResult().SetDoubleValue((double) aReturnValue);
						break;

					case E_VariableTyp.StringTyp:   
						rProcedureCall_.GetResult().SetStringValue((string) aReturnValue);
						break;
					}
				}

			}
			catch(Exception e)
			{
				// Any failure, including an exception thrown inside the called method, is rethrown
				// as a plain Exception; only the message text is kept.
				throw new Exception("Invoke Error: " + e.Message);
			}
		}
	}
}
