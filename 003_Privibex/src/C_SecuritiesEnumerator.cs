namespace Privibex
{
	internal sealed class C_SecuritiesEnumerator : System.Collections.IEnumerator
	{
		private System.Collections.IDictionaryEnumerator mr_Enumerator;
		/// <summary>
		/// Holt das Element in der aufgelisteten Sammlung, auf das der Aufzähler aktuell verweist.
		/// </summary>
		public object Current
		{
			get	{return this.mr_Enumerator.Value;}
		}
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="C_SecuritiesEnumerator"/>-Klasse.
		/// </summary>
		public C_SecuritiesEnumerator(System.Collections.IDictionaryEnumerator rEnumerator_)
		{
			this.mr_Enumerator = rEnumerator_;
		}
		public bool MoveNext()
		{
			return this.mr_Enumerator.MoveNext();
		}
		public void Reset()
		{
			this.mr_Enumerator.Reset();
		}
	}
}
