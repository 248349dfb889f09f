/*
 * Hands out six custom mouse cursors, each loaded from C_RM by its resource name on the first call
 * to its getter and then kept in a static field, so later calls return the same Cursor object. If
 * C_RM.GetCursor returns null, the field stays null and the next call tries the load again.
 */
namespace Privibex
{
  using System.Windows.Forms;
  using global::Privibex.Resources;

  internal sealed class C_Cursor
  {
    /// <summary>
    /// The other five getters follow the same lazy pattern, each with its own field and resource
    /// name.
    /// </summary>
    public static Cursor GetAddIndicatorCursor()
    {
      if (mp_AddIndicatorCursor == null)
        mp_AddIndicatorCursor = C_RM.GetCursor("IDC_INDICATOR");
      return mp_AddIndicatorCursor;
    }

    public static Cursor GetAddChartPanelCursor()
    {
      if (mp_AddChartPanelCursor == null)
        mp_AddChartPanelCursor = C_RM.GetCursor("IDC_ADD_CHART_PANEL");
      return mp_AddChartPanelCursor;
    }
    
    public static Cursor GetBetweenChildsCursor()
    {
      if (mp_BetweenChildsCursor == null)
        mp_BetweenChildsCursor = C_RM.GetCursor("IDC_BETWEEN_CHILDS");
      return mp_BetweenChildsCursor;
    }
    public static Cursor GetBetweenChildsPlusCursor()
    {
      if (mp_BetweenChildsPlusCursor == null)
        mp_BetweenChildsPlusCursor = C_RM.GetCursor("IDC_BETWEEN_CHILDS_PLUS");
      return mp_BetweenChildsPlusCursor;
    }

    public static Cursor GetToChildCursor()
    {
      if (mp_ToChildCursor == null)
        mp_ToChildCursor = C_RM.GetCursor("IDC_TO_CHILD");
      return mp_ToChildCursor;
    }
    public static Cursor GetToChildPlusCursor()
    {
      if (mp_ToChildPlusCursor == null)
        mp_ToChildPlusCursor = C_RM.GetCursor("IDC_TO_CHILD_PLUS");
      return mp_ToChildPlusCursor;
    }


    /// <summary>
    /// These static fields are written only by the matching getters above; nothing here clears or
    /// disposes them.
    /// </summary>
    private static Cursor mp_AddIndicatorCursor;
		private static Cursor mp_AddChartPanelCursor;
		
		private static Cursor mp_BetweenChildsCursor;
		private static Cursor mp_BetweenChildsPlusCursor;

		private static Cursor mp_ToChildCursor;
    private static Cursor mp_ToChildPlusCursor;
  }
}
