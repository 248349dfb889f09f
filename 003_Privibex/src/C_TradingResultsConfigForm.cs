/*
 * Lets the user edit the column layout of the trading results grid held in a
 * C_TradingResultsConfig. Each list row stands for one column: its check box is the visibility,
 * its second cell the width and its position the order. Each row's Tag holds that column's
 * C_ColConfig, so the rows can be reordered and still map back to their columns. A single spinner
 * edits the width of the selected row, and its value is written into that row's width cell before
 * every selection change, move or commit. Commit copies the rows back into the config by position
 * and calls the change delegate once, and only if something differed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Privibex.Controls;

namespace Privibex
{
	// Purpose:
	// Dialog for configuring the C_TradingResultsGrid
	// All new values are stored in C_TradingResultsConfig Class
	// and the ConfigChanged-Delegate is called

	//##ModelId=3C90EE980098
	internal class C_TradingResultsConfigForm : Form
	{
		//##ModelId=3C91ADFB01A8
		private System.ComponentModel.Container components;

		//##ModelId=3C91B07F0029
		private System.Windows.Forms.Button m_AbortButton;

		//##ModelId=3C91B08F00FC
		private System.Windows.Forms.Button m_OK_Button;

		//##ModelId=3C91B09203CB
		private System.Windows.Forms.Button m_UpButton;

		//##ModelId=3C91B09502B1
		private System.Windows.Forms.Button m_DownButton;

		//##ModelId=3C91B09A01B2
		private System.Windows.Forms.ListView m_ConfigListView;

		//##ModelId=3C91B09F003B
		private System.Windows.Forms.ColumnHeader m_NameColumnHeader;

		//##ModelId=3C91B0A0036D
		private System.Windows.Forms.ColumnHeader m_WidthColumnHeader;

		//##ModelId=3C91C0CD002E
		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Button m_CommitButton;
		/// <summary>
		/// Edits the width of the selected row only, within 0 to 1000.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_WidthNumericUpDown;

		// Configuration Class
		//##ModelId=3C90FDAD0247
		private C_TradingResultsConfig mr_Config;
		// will be called after OK-Button has been pressed, if changes occured
		//##ModelId=3C90FDAD027A
		private MenuDelegate mr_ConfigChangedDelegate;

		//##ModelId=3C90FF1E0151
		public C_TradingResultsConfigForm
			(
			C_TradingResultsConfig	rConfig_,
			MenuDelegate			rConfigChangedDelegate_
			)
		{
			mr_Config				= rConfig_;
			mr_ConfigChangedDelegate	= rConfigChangedDelegate_;

			InitializeComponent();

			// Changing Button Text
			m_UpButton.Text		= C_SortCharacters.GetSortSign( true );
			m_DownButton.Text	= C_SortCharacters.GetSortSign( false );

			// Adding ListView Items
			for ( int i=0; i < mr_Config.GetColCount(); ++i )
			{
				C_ColConfig rColConfig = mr_Config.GetColConfig( i );
				ListViewItem item = new ListViewItem(
					C_TradingResultsConfig.GetColName(
					rColConfig.me_Column ) );
				item.SubItems.Add( rColConfig.mi_ColWidth.ToString() );
				item.Checked = rColConfig.mb_Visible;
				item.Tag = rColConfig;
				m_ConfigListView.Items.Add( item );
			}
			// Row 0 starts selected, with the spinner showing its width. This needs the config to
			// have at least one column, because Items[0] is read without a check.
			mp_PrevSelectedItem = m_ConfigListView.Items[0];
			m_ConfigListView.Items[0].Selected = true;
			m_WidthNumericUpDown.Value =
				mr_Config.GetColConfig( 0 ).mi_ColWidth;

			// Help-Datei setzten
			C_HelpProvider.SetHelpKeyword( this, "hidd_trading_results_config.htm" );
		}

		//##ModelId=3C91ABC3009C
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_AbortButton = new System.Windows.Forms.Button();
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_UpButton = new System.Windows.Forms.Button();
			this.m_DownButton = new System.Windows.Forms.Button();
			this.m_ConfigListView = new System.Windows.Forms.ListView();
			this.m_NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_WidthColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_WidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_CommitButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_WidthNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// m_AbortButton
			// 
			this.m_AbortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.m_AbortButton.Location = new System.Drawing.Point(228, 248);
			this.m_AbortButton.Name = "m_AbortButton";
			this.m_AbortButton.TabIndex = 1;
			this.m_AbortButton.Text = "Abbrechen";
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(52, 248);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.TabIndex = 2;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// m_UpButton
			// 
			this.m_UpButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_UpButton.Location = new System.Drawing.Point(160, 4);
			this.m_UpButton.Name = "m_UpButton";
			this.m_UpButton.Size = new System.Drawing.Size(24, 23);
			this.m_UpButton.TabIndex = 4;
			this.m_UpButton.Text = "/\\";
			this.m_UpButton.Click += new System.EventHandler(this.UpButton_Click);
			// 
			// m_DownButton
			// 
			this.m_DownButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_DownButton.Location = new System.Drawing.Point(160, 40);
			this.m_DownButton.Name = "m_DownButton";
			this.m_DownButton.Size = new System.Drawing.Size(24, 23);
			this.m_DownButton.TabIndex = 5;
			this.m_DownButton.Text = "\\/";
			this.m_DownButton.Click += new System.EventHandler(this.DownButton_Click);
			// 
			// m_ConfigListView
			// 
			this.m_ConfigListView.CheckBoxes = true;
			this.m_ConfigListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_NameColumnHeader,
            this.m_WidthColumnHeader});
			this.m_ConfigListView.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ConfigListView.FullRowSelect = true;
			this.m_ConfigListView.HideSelection = false;
			this.m_ConfigListView.Location = new System.Drawing.Point(0, 0);
			this.m_ConfigListView.MultiSelect = false;
			this.m_ConfigListView.Name = "m_ConfigListView";
			this.m_ConfigListView.Size = new System.Drawing.Size(156, 240);
			this.m_ConfigListView.TabIndex = 6;
			this.m_ConfigListView.View = System.Windows.Forms.View.Details;
			this.m_ConfigListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_ConfigListView_KeyDown);
			this.m_ConfigListView.SelectedIndexChanged += new System.EventHandler(this.ConfigListView_SelectedIndexChanged);
			// 
			// m_NameColumnHeader
			// 
			this.m_NameColumnHeader.Text = "Spalte";
			this.m_NameColumnHeader.Width = 91;
			// 
			// m_WidthColumnHeader
			// 
			this.m_WidthColumnHeader.Text = "Breite";
			this.m_WidthColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_WidthNumericUpDown});
			this.groupBox1.Location = new System.Drawing.Point(196, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(108, 44);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Breite";
			// 
			// m_WidthNumericUpDown
			// 
			this.m_WidthNumericUpDown.Location = new System.Drawing.Point(8, 16);
			this.m_WidthNumericUpDown.Maximum = new System.Decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.m_WidthNumericUpDown.Name = "m_WidthNumericUpDown";
			this.m_WidthNumericUpDown.Size = new System.Drawing.Size(92, 20);
			this.m_WidthNumericUpDown.TabIndex = 10;
			// 
			// m_CommitButton
			// 
			this.m_CommitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CommitButton.Location = new System.Drawing.Point(136, 248);
			this.m_CommitButton.Name = "m_CommitButton";
			this.m_CommitButton.Size = new System.Drawing.Size(80, 23);
			this.m_CommitButton.TabIndex = 9;
			this.m_CommitButton.Text = "Übernehmen";
			this.m_CommitButton.Click += new System.EventHandler(this.CommitButton_Click);
			// 
			// C_TradingResultsConfigForm
			// 
			this.AcceptButton = this.m_OK_Button;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_AbortButton;
			this.ClientSize = new System.Drawing.Size(306, 275);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_CommitButton,
            this.groupBox1,
            this.m_ConfigListView,
            this.m_DownButton,
            this.m_UpButton,
            this.m_OK_Button,
            this.m_AbortButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_TradingResultsConfigForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ergebnisanzeige Konfiguration";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_WidthNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The row whose width the spinner is editing, or null while nothing is selected.
		/// </summary>
		private ListViewItem mp_PrevSelectedItem;
		private void ConfigListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Sichern des alten Wertes
			if ( mp_PrevSelectedItem != null )
			{
				// Saves the spinner into the row being left, so a width edit survives the change
				// of selection.
				mp_PrevSelectedItem.SubItems[1].Text = ((int)m_WidthNumericUpDown.Value).ToString();
			}
			else
			{
				// Coming from no selection: the spinner was disabled further down in this handler
				// and is turned back on here.
				m_WidthNumericUpDown.Enabled = true;
			}
			mp_PrevSelectedItem = null;

			// Selektieren des Neuen Items
			for ( int i=0; i < m_ConfigListView.Items.Count; ++i )
			{
				if ( m_ConfigListView.Items[i].Selected )
				{
					mp_PrevSelectedItem = m_ConfigListView.Items[i];
					break;
				}
			}
			if ( mp_PrevSelectedItem != null )
			{
				// Loads the spinner from the row's width cell, which holds any uncommitted edit.
				m_WidthNumericUpDown.Value = int.Parse( mp_PrevSelectedItem.SubItems[1].Text );
			}
			else
			{
				mp_PrevSelectedItem = null;
				// With no row selected there is nothing to edit, so the spinner is disabled.
				m_WidthNumericUpDown.Enabled = false;
			}
		}

		private void UpButton_Click(object sender, System.EventArgs e)
		{
			if ( mp_PrevSelectedItem != null )
			{
				mp_PrevSelectedItem.SubItems[1].Text = ((int)m_WidthNumericUpDown.Value).ToString();
			}

			for ( int i=0; i < m_ConfigListView.Items.Count; ++i )
			{
				if ( m_ConfigListView.Items[i].Selected )
				{
					// The top row cannot move up.
					if ( i <= 0 )
					{
						break;
					}
					// A ListView item can sit in only one slot, so the row above is copied in as a
					// clone first. This also takes the selected item out of slot i before it goes
					// into i-1. Example: A,B,C with B selected (i=1) becomes A,A',C and then
					// B,A',C.
					m_ConfigListView.Items[i] = (ListViewItem)m_ConfigListView.Items[i-1].Clone();
					m_ConfigListView.Items[i-1] = mp_PrevSelectedItem;
					break;
				}
			}
		}

		private void DownButton_Click(object sender, System.EventArgs e)
		{
			if ( mp_PrevSelectedItem != null )
			{
				mp_PrevSelectedItem.SubItems[1].Text = ((int)m_WidthNumericUpDown.Value).ToString();
			}

			for ( int i=0; i < m_ConfigListView.Items.Count; ++i )
			{
				if ( m_ConfigListView.Items[i].Selected )
				{
					// The last row cannot move down.
					if ( i >= m_ConfigListView.Items.Count - 1 )
					{
						break;
					}
					// Mirrors the up move: the row below is cloned into slot i, then the selected
					// item is placed at i+1.
					m_ConfigListView.Items[i] = (ListViewItem)m_ConfigListView.Items[i+1].Clone();
					m_ConfigListView.Items[i+1] = mp_PrevSelectedItem;
					break;
				}
			}
		}

		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			// Commits first; the button's DialogResult of OK then closes the dialog.
			CommitButton_Click(null,null);
		}

		private void CommitButton_Click(object sender, System.EventArgs e)
		{
			// store prev width
			if ( mp_PrevSelectedItem != null )
			{
				mp_PrevSelectedItem.SubItems[1].Text = ((int)m_WidthNumericUpDown.Value).ToString();
			}

			// set Data in Config class
			bool bChanged = false;
			// Rows are written back by list position, so the list order becomes the column order.
			for ( int i=0; i < m_ConfigListView.Items.Count; ++i )
			{
				ListViewItem item = m_ConfigListView.Items[i];

				C_ColConfig config =
					(C_ColConfig)item.Tag;

				// Order
				if ( config.me_Column != mr_Config.GetColConfig(i).me_Column )
				{
					// A different column at this position means the order was changed.
					bChanged = true;
				}

				// Col Width
				int iColWidth = int.Parse( item.SubItems[1].Text );
				// Compared before assigning, because config is the row's own column object and
				// overwriting it first would hide the change.
				if ( config.mi_ColWidth != iColWidth )
				{
					bChanged = true;
				}
				config.mi_ColWidth = iColWidth;

				// Visible
				bool bVisible = item.Checked;
				if ( config.mb_Visible != bVisible )
				{
					bChanged = true;
				}
				config.mb_Visible = bVisible;

				mr_Config.SetColConfig( i, config );
			}
			if ( bChanged == true )
			{
				// Called at most once, however many columns changed, so the grid refreshes only
				// when needed.
				mr_ConfigChangedDelegate();
			}
		}

		private void m_ConfigListView_KeyDown(
			object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Minus moves the selected row down and plus moves it up, the same as the arrow
			// buttons.
			if ( e.KeyCode == System.Windows.Forms.Keys.Subtract ||
				e.KeyCode == System.Windows.Forms.Keys.OemMinus )
			{
				DownButton_Click( null, null );
			}
			else if ( e.KeyCode == System.Windows.Forms.Keys.Add ||
				e.KeyCode == System.Windows.Forms.Keys.Oemplus )
			{
				UpButton_Click( null, null );
			}
		}
	}
}
