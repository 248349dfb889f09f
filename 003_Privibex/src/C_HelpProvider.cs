/*
 * Shares one lazily created HelpProvider that points at Privibex.chm in the application's startup
 * folder, and binds forms to a help topic keyword.
 */
using System.Windows.Forms;

namespace Privibex
{
	class C_HelpProvider
	{
		static HelpProvider m_HelpProvider;
		public static HelpProvider HelpProvider
		{
			get
			{
				if (m_HelpProvider == null)
				{
					m_HelpProvider = new HelpProvider();
					m_HelpProvider.HelpNamespace = Application.StartupPath + "\\Privibex.chm";
				}
				return m_HelpProvider;
			}
		}
		public static void SetHelpKeyword(Form rForm_, string Keyword_)
		{
			HelpProvider hp = HelpProvider;
			hp.SetHelpNavigator(rForm_, HelpNavigator.Topic);
			m_HelpProvider.SetHelpKeyword(rForm_, Keyword_);
		}
	}
}
