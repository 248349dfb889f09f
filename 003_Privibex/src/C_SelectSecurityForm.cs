/*
 * Modal dialog that lists securities in symbol, name and market columns and lets the user pick
 * one. SelectSecurity builds a C_Securities collection from the given symbols and shows the form.
 * It then returns the symbol at the chosen position, or null when nothing was chosen. The list is
 * filled on Load and sorted by a separate C_Securities instance installed as the item sorter;
 * column clicks change its key and direction. Window size and column widths are read from the
 * registry profile in the constructor and written back in Dispose.
 */
using System;
using System.Windows.Forms;

using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/////////////////////////////////////////////////////////////////////////////
	// C_SelectSecurityForm-Klasse
	/////////////////////////////////////////////////////////////////////////////
	internal sealed class C_SelectSecurityForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_AbortButton;
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.ListView m_SecuritiesListView;
		private System.Windows.Forms.ColumnHeader m_SymbolColumnHeader;
		private System.Windows.Forms.ColumnHeader m_NameColumnHeader;
		private System.Windows.Forms.ColumnHeader m_MarketColumnHeader;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Used only as the ListView's item comparer, holding the current sort key and direction;
		/// nothing is inserted into it here.
		/// </summary>
		private C_Securities m_SecuritySorter = new C_Securities();
		private C_Securities mr_Securities;
		/// <summary>
		/// Index into mr_Securities of the confirmed choice. It stays -1 unless OK is clicked or an
		/// item double-clicked while exactly one item is selected.
		/// </summary>
		private int mi_SelectedSecurityIndex = -1;
		private System.Windows.Forms.Panel m_ListViewPanel;

		public static string SelectSecurity(System.Collections.Generic.List<C_TestSecurity> rSecurities_)
		{
			C_Securities	rSecurities = new C_Securities();
			for (int i = 0; i < rSecurities_.Count; i++)
			{
				rSecurities.InsertSecurity(rSecurities_[i].Symbol);
			}

			C_SelectSecurityForm pSelectSecurityForm = new C_SelectSecurityForm(rSecurities);
	
			pSelectSecurityForm.ShowDialog();
			// The index is read after Dispose; it is a plain int field, so disposal leaves it
			// untouched. Dispose also saves the window layout.
			pSelectSecurityForm.Dispose();

			if (0 <= pSelectSecurityForm.mi_SelectedSecurityIndex)
			{
				// The index refers to rSecurities built above, so the symbol returned is the one
				// inserted at that position.
				return rSecurities[pSelectSecurityForm.mi_SelectedSecurityIndex].Symbol;
			}

			return null;
		}

		private C_SelectSecurityForm(C_Securities rSecurities_)
		{
			this.mr_Securities = rSecurities_;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			C_HelpProvider.SetHelpKeyword(this, "hidd_select_security.htm");

			// Set the Size of the form:
			int iWidth = C_Registry.GetProfileInt("SelectSecurityFormWidth",-1);
			int iHeight = C_Registry.GetProfileInt("SelectSecurityFormHeight",-1);
			// A stored size is applied only when both dimensions are positive; -1 stands for a
			// missing entry.
			if ((0 < iWidth) && (0 < iHeight)) // Set Dialog size
			{
				this.Size = new System.Drawing.Size(iWidth, iHeight);
			}
			// Set the column widths:
			for (int i = 0; i < this.m_SecuritiesListView.Columns.Count; i++)
			{
				// Each registry key carries the column position, e.g. SelectSecurityColWidth0 for
				// the symbol column.
				iWidth = C_Registry.GetProfileInt("SelectSecurityColWidth" + i.ToString(), -1);
				if (0 < iWidth)
				{
					this.m_SecuritiesListView.Columns[i].Width = iWidth;
				}
			}
		}

		private void InsertSecurity(C_SecurityAndTradingActions rSecurity_)
		{
			ListViewItem pItem = new ListViewItem(rSecurity_.GetSecurity().Symbol);
			pItem.SubItems.Add(rSecurity_.GetSecurity().Name);
			pItem.SubItems.Add(rSecurity_.GetMarketName());
			// Tag keeps the C_SecurityAndTradingActions so OK_Button_Click can find its position
			// in mr_Securities again.
			pItem.Tag = rSecurity_;
			this.m_SecuritiesListView.Items.Add(pItem);
		}
		private void SetSecurityColumsAndSortSecurities()
		{
			// The sort sign and two spaces prefix only the header of the active sort key; the
			// other two headers get their plain resource text.
			string sSortSign	= C_SortCharacters.GetSortSign(this.m_SecuritySorter.GetCompareAscending()) + "  ";

			// Update the headers and sort the securities-array
			switch (this.m_SecuritySorter.GetCompare())
			{
				case E_CompareSecurity.Compare_Symbol:
					this.m_SymbolColumnHeader.Text = sSortSign + C_RM.GetString("IDS_SYMBOL");
					this.m_NameColumnHeader.Text = C_RM.GetString("IDS_NAME");
					this.m_MarketColumnHeader.Text = C_RM.GetString("IDS_MARKET");
					break;
				case E_CompareSecurity.Compare_Name:
					this.m_SymbolColumnHeader.Text = C_RM.GetString("IDS_SYMBOL");
					this.m_NameColumnHeader.Text = sSortSign + C_RM.GetString("IDS_NAME");
					this.m_MarketColumnHeader.Text = C_RM.GetString("IDS_MARKET");
					break;
				case E_CompareSecurity.Compare_Market:
					this.m_SymbolColumnHeader.Text = C_RM.GetString("IDS_SYMBOL");
					this.m_NameColumnHeader.Text = C_RM.GetString("IDS_NAME");
					this.m_MarketColumnHeader.Text = sSortSign + C_RM.GetString("IDS_MARKET");
					break;
			}
			// Sort uses m_SecuritySorter, which the Load handler installs as ListViewItemSorter
			// before this is first called.
			this.m_SecuritiesListView.Sort();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Store the Size of the form:
				C_Registry.SetProfileInt("SelectSecurityFormWidth", this.Size.Width);
				C_Registry.SetProfileInt("SelectSecurityFormHeight", this.Size.Height);

				// Store the column widths:
				for (int i = 0; i < this.m_SecuritiesListView.Columns.Count; i++)
				{
					C_Registry.SetProfileInt("SelectSecurityColWidth"+i.ToString(), this.m_SecuritiesListView.Columns[i].Width);
				}
			
				if (components != null)
			      components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Initialisierung, die sich auf die Windows Forms-Grundkomponenten bezieht.
		/// Innerhalb der Prozedur InitializeComponent keine Änderungen vornehmen.
		/// Die Wartung kann u.U.  mit Hilfe des Windows Form-Designer geändert werden. Der hier erforderliche
		/// Code ist vom Editor abhängig und kann u.U. nicht 
		/// geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(C_SelectSecurityForm));
			this.m_AbortButton = new System.Windows.Forms.Button();
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_SecuritiesListView = new System.Windows.Forms.ListView();
			this.m_SymbolColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_MarketColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_ListViewPanel = new System.Windows.Forms.Panel();
			this.m_ListViewPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_AbortButton
			// 
			this.m_AbortButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.m_AbortButton.Location = new System.Drawing.Point(264, 232);
			this.m_AbortButton.Name = "m_AbortButton";
			this.m_AbortButton.TabIndex = 2;
			this.m_AbortButton.Text = "Abbrechen";
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(176, 232);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.TabIndex = 3;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// m_SecuritiesListView
			// 
			this.m_SecuritiesListView.AllowDrop = true;
			this.m_SecuritiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.m_SymbolColumnHeader,
																									this.m_NameColumnHeader,
																									this.m_MarketColumnHeader});
			this.m_SecuritiesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_SecuritiesListView.Font = new System.Drawing.Font("Arial", 8.25F);
			this.m_SecuritiesListView.FullRowSelect = true;
			this.m_SecuritiesListView.HideSelection = false;
			this.m_SecuritiesListView.Location = new System.Drawing.Point(0, 0);
			this.m_SecuritiesListView.MultiSelect = false;
			this.m_SecuritiesListView.Name = "m_SecuritiesListView";
			this.m_SecuritiesListView.Size = new System.Drawing.Size(354, 224);
			this.m_SecuritiesListView.TabIndex = 4;
			this.m_SecuritiesListView.View = System.Windows.Forms.View.Details;
			this.m_SecuritiesListView.DoubleClick += new System.EventHandler(this.SecuritiesListView_DoubleClick);
			this.m_SecuritiesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SecuritiesListView_ColumnClick);
			// 
			// m_SymbolColumnHeader
			// 
			this.m_SymbolColumnHeader.Text = "Symbol";

			this.m_SymbolColumnHeader.Width = 80;
			// 
			// m_NameColumnHeader
			// 
			this.m_NameColumnHeader.Text = "Name";
			this.m_NameColumnHeader.Width = 194;
			// 
			// m_MarketColumnHeader
			// 
			this.m_MarketColumnHeader.Text = "Markt";

			this.m_MarketColumnHeader.Width = 129;
			//
			// m_ListViewPanel
			// 
			this.m_ListViewPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_ListViewPanel.Controls.Add(this.m_SecuritiesListView);
			this.m_ListViewPanel.Location = new System.Drawing.Point(0, 0);
			this.m_ListViewPanel.Name = "m_ListViewPanel";
			this.m_ListViewPanel.Size = new System.Drawing.Size(354, 224);
			this.m_ListViewPanel.TabIndex = 5;
			// 
			// C_SelectSecurityForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 263);
			this.Controls.Add(this.m_ListViewPanel);
			this.Controls.Add(this.m_OK_Button);
			this.Controls.Add(this.m_AbortButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_SelectSecurityForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wertpapier auswählen";
			this.Load += new System.EventHandler(this.C_SelectSecurityForm_Load);
			this.m_ListViewPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void SecuritiesListView_DoubleClick(object sender, System.EventArgs e)
		{	// Same as OK-Button
			// Records the selection through the OK handler, then closes the dialog itself, because
			// no button with a DialogResult was pressed.
			OK_Button_Click(sender, e);
			this.Close();
		}
		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			// Only a single selected item counts. With none selected the index is left unchanged,
			// and the dialog still closes through the button's DialogResult.
			if (1 == this.m_SecuritiesListView.SelectedItems.Count)
			{	//  There is exaclty one selected
				C_SecurityAndTradingActions rItem = this.m_SecuritiesListView.SelectedItems[0].Tag as
					C_SecurityAndTradingActions;
				this.mi_SelectedSecurityIndex = this.mr_Securities.IndexOf(rItem);
			}
		}
		private void SecuritiesListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking the column that is already the sort key reverses the direction; clicking
			// another column switches the key through SetCompare.
			if(e.Column == this.m_SymbolColumnHeader.Index)
			{
				if(E_CompareSecurity.Compare_Symbol == this.m_SecuritySorter.GetCompare())
				{
					this.m_SecuritySorter.SetCompareAscending(!(this.m_SecuritySorter.GetCompareAscending()));
				}
				else
				{
					this.m_SecuritySorter.SetCompare(E_CompareSecurity.Compare_Symbol);
				}
			}
			else if(e.Column == this.m_NameColumnHeader.Index)
			{
				if(this.m_SecuritySorter.GetCompare() == E_CompareSecurity.Compare_Name)
				{
					this.m_SecuritySorter.SetCompareAscending(!(this.m_SecuritySorter.GetCompareAscending()));
				}
				else
				{
					this.m_SecuritySorter.SetCompare(E_CompareSecurity.Compare_Name);
				}
			}
			else if(e.Column == this.m_MarketColumnHeader.Index)
			{
				if(this.m_SecuritySorter.GetCompare() == E_CompareSecurity.Compare_Market)
				{
					this.m_SecuritySorter.SetCompareAscending(!(this.m_SecuritySorter.GetCompareAscending()));
				}
				else
				{
					this.m_SecuritySorter.SetCompare(E_CompareSecurity.Compare_Market);
				}
			}
			this.SetSecurityColumsAndSortSecurities();
		}
		private void C_SelectSecurityForm_Load(object sender, System.EventArgs e)
		{
			// BeginUpdate and EndUpdate wrap filling and sorting, so the list redraws once at the
			// end.
			this.m_SecuritiesListView.BeginUpdate();

			foreach (C_SecurityAndTradingActions rItem in this.mr_Securities)
			{
				this.InsertSecurity(rItem);
			}
			// The sorter is set after all items are inserted, and
			// SetSecurityColumsAndSortSecurities then marks the active column header and sorts.
			this.m_SecuritiesListView.ListViewItemSorter = this.m_SecuritySorter;
			this.SetSecurityColumsAndSortSecurities();

			this.m_SecuritiesListView.EndUpdate();
		}
	}
}
