/*
 * The drag-element factory, which exists once and is created on first request.
 */
namespace Privibex
{
	/// <summary>
	///     This class helps us to create our DragElements
	/// </summary>
	internal class C_TradingSystemUserElementsFactory : C_DragElementFactory
	{
		///     Reference to the single instance of our singelton
		protected static C_TradingSystemUserElementsFactory mp_Factory =  null;

		/// <summary>
		///		Constructor of our toplevel singelton createtive class
		///		(Only one instance will be build and mp_Factory will point to it)
		/// </summary>
		protected C_TradingSystemUserElementsFactory()
		{
		}

		/// <summary>
		///		Static access method for the factory
		/// </summary>
		public static C_TradingSystemUserElementsFactory GetFactory()
		{
			// Created on the first call; later calls return the same instance.
			if (mp_Factory == null)
			{
				mp_Factory = new C_TradingSystemUserElementsFactory();
			}
			return mp_Factory;
		}
	}
}
