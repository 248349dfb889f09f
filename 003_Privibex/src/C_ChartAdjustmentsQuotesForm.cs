/*
 * Runs a modal dialog that edits quote chart settings: chart type, colours for rising and falling
 * quotes, log scale, and the indicators used for open, high, low and close. All edits go to a
 * clone, so the original changes only when OK copies the clone back through serialisation. The
 * constructor fills the controls from the clone and registers the form for notices with the parent
 * (or the original) and with the clone's four indicators, and Dispose removes those registrations.
 * Notices from indicators rebuild combo box entries while mb_SelfSelect is set, so the selection
 * handlers do not treat those changes as user picks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Privibex
{
	internal class C_ChartAdjustmentsQuotesForm : System.Windows.Forms.Form, I_TradingSystemItemEditor
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Item being edited. OK and TradingSystemItemDeleted set it to null; Dispose then neither
		/// unregisters from it nor disposes it.
		/// </summary>
		private C_ChartAdjustmentsQuotes mr_ChartAdjustmentsQuotes;
		private System.Windows.Forms.Button m_AbortButton;
		private System.Windows.Forms.Button m_OK_Button;
		/// <summary>
		/// Working copy that every control edits; it is always disposed in Dispose.
		/// </summary>
		private C_ChartAdjustmentsQuotes m_Clone;
		/// <summary>
		/// When not null, OK appends the edited item to this parent's list; otherwise Dispose
		/// disposes the edited item. OK and parent deletion clear it, so that disposal only happens
		/// on cancel.
		/// </summary>
		private C_TradingSystemItem mp_Parent;
		private System.Windows.Forms.RadioButton m_BarRadioButton;
		private System.Windows.Forms.RadioButton m_CandlestickRadioButton;
		private System.Windows.Forms.Label m_RisignColorLabel;
		private System.Windows.Forms.Label m_FallingColorLabel;
		private System.Windows.Forms.Button m_RisigngColorButton;
		private System.Windows.Forms.Button m_FallingColorButton;
		private System.Windows.Forms.ColorDialog m_ColorDialog;
		private System.Windows.Forms.GroupBox m_OpenIndicatorGroupBox;
		private System.Windows.Forms.ComboBox m_OpenIndicatorComboBox;
		private System.Windows.Forms.Button m_OpenIndicatorPropertiesButton;
		private System.Windows.Forms.GroupBox m_HighIndicatorGroupBox;
		private System.Windows.Forms.ComboBox m_HighIndicatorComboBox;
		private System.Windows.Forms.Button m_HighIndicatorPropertiesButton;
		private System.Windows.Forms.GroupBox m_LowIndicatorGroupBox;
		private System.Windows.Forms.ComboBox m_LowIndicatorComboBox;
		private System.Windows.Forms.Button m_LowIndicatorPropertiesButton;
		private System.Windows.Forms.GroupBox m_CloseIndicatorGroupBox;
		private System.Windows.Forms.ComboBox m_CloseIndicatorComboBox;
		private System.Windows.Forms.Button m_CloseIndicatorPropertiesButton;
		private System.Windows.Forms.CheckBox m_LogScaleCheckBox;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// True while the form itself changes combo box items or selection, so the
		/// SelectedIndexChanged handlers return at once instead of creating a new indicator.
		/// </summary>
		bool mb_SelfSelect = false;

		/// <summary>
		/// The dialog result is ignored, because OK_Button_Click does the writing back itself; the
		/// Dispose call runs the unregistration and the clone disposal.
		/// </summary>
		public static void PropertiesDlg(C_ChartAdjustmentsQuotes rChartAdjustmentsQuotes_, C_TradingSystemItem pParent_)
		{
			C_ChartAdjustmentsQuotesForm l_Dlg = new C_ChartAdjustmentsQuotesForm(rChartAdjustmentsQuotes_, pParent_);
			l_Dlg.ShowDialog();

			l_Dlg.Dispose();
		}


		private C_ChartAdjustmentsQuotesForm(C_ChartAdjustmentsQuotes rChartAdjustmentsQuotes_, C_TradingSystemItem pParent_)
		{
			mr_ChartAdjustmentsQuotes = rChartAdjustmentsQuotes_;
			// The dialog edits a copy, so Abort leaves the original untouched.
			m_Clone = (C_ChartAdjustmentsQuotes)mr_ChartAdjustmentsQuotes.CloneMe();
			mp_Parent = pParent_;

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Any other chart type leaves both radio buttons unchecked; OK would then store
			// Candlestick_Chart, since that is the else branch.
			switch(m_Clone.ChartType)
			{
				case E_ChartType.Bar_Chart:
					m_BarRadioButton.Checked = true;
					break;
				case E_ChartType.Candlestick_Chart:
					m_CandlestickRadioButton.Checked = true;
					break;
			}

			m_RisignColorLabel.BackColor   = m_Clone.RisingQuotesColor;
			m_FallingColorLabel.BackColor  = m_Clone.FallingQuotesColor;

			// Each combo box gets its own entries from the factory. Because Sorted is true, an
			// added item lands at its sorted position, not at the end.
			foreach(C_TradingSystemItem l_Indicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys())
			{
				m_OpenIndicatorComboBox.Items.Add(l_Indicator);
			}
			
			// Add returns the sorted position of the item, so that index, not Count - 1, selects
			// the current indicator. This assignment raises SelectedIndexChanged while
			// mb_SelfSelect is false.
			int iPos = m_OpenIndicatorComboBox.Items.Add(m_Clone.GetOpenIndicator());
			m_OpenIndicatorComboBox.SelectedIndex = iPos;

			foreach(C_TradingSystemItem l_Indicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys())
			{
				m_HighIndicatorComboBox.Items.Add(l_Indicator);
			}

			iPos = m_HighIndicatorComboBox.Items.Add(m_Clone.GetHighIndicator());
			m_HighIndicatorComboBox.SelectedIndex = iPos;

			foreach(C_TradingSystemItem l_Indicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys())
			{
				m_LowIndicatorComboBox.Items.Add(l_Indicator);
			}

			iPos = m_LowIndicatorComboBox.Items.Add(m_Clone.GetLowIndicator());
			m_LowIndicatorComboBox.SelectedIndex = iPos;

			foreach(C_TradingSystemItem l_Indicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys())
			{
				m_CloseIndicatorComboBox.Items.Add(l_Indicator);
			}

			iPos = m_CloseIndicatorComboBox.Items.Add(m_Clone.GetCloseIndicator());
			m_CloseIndicatorComboBox.SelectedIndex = iPos;

			// Controls are filled in this order: chart type, colours, the four indicator lists,
			// then log scale.
			m_LogScaleCheckBox.Checked = (m_Clone.LogScale);

			// Bei Änderungen benachrichtigen.
			if(mp_Parent != null)
			{
				// With a parent, the form listens to the parent, so TradingSystemItemDeleted can
				// close the dialog when the parent goes; without one, it listens to the edited
				// item itself.
				mp_Parent.RegisterForUpdate(this);
			}
			else
			{
				mr_ChartAdjustmentsQuotes.RegisterForUpdate(this);
			}

			// Listening to the clone's indicators lets edits made in their property dialogs
			// refresh the combo box entries through TradingSystemItemChanged.
			m_Clone.GetOpenIndicator().RegisterForUpdate(this);
			m_Clone.GetHighIndicator().RegisterForUpdate(this);
			m_Clone.GetLowIndicator().RegisterForUpdate(this);
			m_Clone.GetCloseIndicator().RegisterForUpdate(this);

			C_HelpProvider.SetHelpKeyword(this, "hidd_chart_adjustments_quotes.htm");
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// These must be the same indicators that were registered; DragItemReplaced moves
				// the registration when an indicator is swapped.
				m_Clone.GetOpenIndicator().UnRegisterForUpdate(this);
				m_Clone.GetHighIndicator().UnRegisterForUpdate(this);
				m_Clone.GetLowIndicator().UnRegisterForUpdate(this);
				m_Clone.GetCloseIndicator().UnRegisterForUpdate(this);

				if(mp_Parent != null)
				{
					mp_Parent.UnRegisterForUpdate(this);
					// Reached only when OK did not append the item, because OK clears mp_Parent
					// after appending it; so a cancelled item that has a parent is discarded here.
					mr_ChartAdjustmentsQuotes.Dispose(1);
				}
				else if(mr_ChartAdjustmentsQuotes != null)
				{
					mr_ChartAdjustmentsQuotes.UnRegisterForUpdate(this);
				}
				// The clone is discarded on both OK and Abort, because OK has already copied its
				// data through a serialisation buffer.
				m_Clone.Dispose(1);
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_CandlestickRadioButton = new System.Windows.Forms.RadioButton();
			this.m_BarRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_FallingColorButton = new System.Windows.Forms.Button();
			this.m_RisigngColorButton = new System.Windows.Forms.Button();
			this.m_FallingColorLabel = new System.Windows.Forms.Label();
			this.m_RisignColorLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_AbortButton = new System.Windows.Forms.Button();
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_ColorDialog = new System.Windows.Forms.ColorDialog();
			this.m_OpenIndicatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_OpenIndicatorComboBox = new System.Windows.Forms.ComboBox();
			this.m_OpenIndicatorPropertiesButton = new System.Windows.Forms.Button();
			this.m_HighIndicatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_HighIndicatorComboBox = new System.Windows.Forms.ComboBox();
			this.m_HighIndicatorPropertiesButton = new System.Windows.Forms.Button();
			this.m_LowIndicatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_LowIndicatorComboBox = new System.Windows.Forms.ComboBox();
			this.m_LowIndicatorPropertiesButton = new System.Windows.Forms.Button();
			this.m_CloseIndicatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_CloseIndicatorComboBox = new System.Windows.Forms.ComboBox();
			this.m_CloseIndicatorPropertiesButton = new System.Windows.Forms.Button();
			this.m_LogScaleCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.m_OpenIndicatorGroupBox.SuspendLayout();
			this.m_HighIndicatorGroupBox.SuspendLayout();
			this.m_LowIndicatorGroupBox.SuspendLayout();
			this.m_CloseIndicatorGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_CandlestickRadioButton);
			this.groupBox1.Controls.Add(this.m_BarRadioButton);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(8, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(403, 72);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Charttyp";
			// 
			// m_CandlestickRadioButton
			// 
			this.m_CandlestickRadioButton.Location = new System.Drawing.Point(6, 41);
			this.m_CandlestickRadioButton.Name = "m_CandlestickRadioButton";
			this.m_CandlestickRadioButton.Size = new System.Drawing.Size(104, 16);
			this.m_CandlestickRadioButton.TabIndex = 1;
			this.m_CandlestickRadioButton.Text = "Kerzenchart";
			// 
			// m_BarRadioButton
			// 
			this.m_BarRadioButton.Location = new System.Drawing.Point(6, 19);
			this.m_BarRadioButton.Name = "m_BarRadioButton";
			this.m_BarRadioButton.Size = new System.Drawing.Size(104, 16);
			this.m_BarRadioButton.TabIndex = 0;
			this.m_BarRadioButton.Text = "Balkenchart";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.m_FallingColorButton);
			this.groupBox2.Controls.Add(this.m_RisigngColorButton);
			this.groupBox2.Controls.Add(this.m_FallingColorLabel);
			this.groupBox2.Controls.Add(this.m_RisignColorLabel);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(8, 76);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(403, 80);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Farbe";
			// 
			// m_FallingColorButton
			// 
			this.m_FallingColorButton.Location = new System.Drawing.Point(152, 48);
			this.m_FallingColorButton.Name = "m_FallingColorButton";
			this.m_FallingColorButton.Size = new System.Drawing.Size(24, 23);
			this.m_FallingColorButton.TabIndex = 7;
			this.m_FallingColorButton.Text = "...";
			this.m_FallingColorButton.Click += new System.EventHandler(this.FallingColorButton_Click);
			// 
			// m_RisigngColorButton
			// 
			this.m_RisigngColorButton.Location = new System.Drawing.Point(152, 16);
			this.m_RisigngColorButton.Name = "m_RisigngColorButton";
			this.m_RisigngColorButton.Size = new System.Drawing.Size(24, 23);
			this.m_RisigngColorButton.TabIndex = 6;
			this.m_RisigngColorButton.Text = "...";
			this.m_RisigngColorButton.Click += new System.EventHandler(this.RisigngColorButton_Click);
			// 
			// m_FallingColorLabel
			// 
			this.m_FallingColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_FallingColorLabel.Location = new System.Drawing.Point(64, 48);
			this.m_FallingColorLabel.Name = "m_FallingColorLabel";
			this.m_FallingColorLabel.Size = new System.Drawing.Size(88, 24);
			this.m_FallingColorLabel.TabIndex = 5;
			// 
			// m_RisignColorLabel
			// 
			this.m_RisignColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_RisignColorLabel.Location = new System.Drawing.Point(64, 16);
			this.m_RisignColorLabel.Name = "m_RisignColorLabel";
			this.m_RisignColorLabel.Size = new System.Drawing.Size(88, 24);
			this.m_RisignColorLabel.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Fallend:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Steigend:";
			// 
			// m_AbortButton
			// 
			this.m_AbortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.m_AbortButton.Location = new System.Drawing.Point(336, 374);
			this.m_AbortButton.Name = "m_AbortButton";
			this.m_AbortButton.Size = new System.Drawing.Size(75, 23);
			this.m_AbortButton.TabIndex = 2;
			this.m_AbortButton.Text = "Abbrechen";
			this.m_AbortButton.Click += new System.EventHandler(this.m_AbortButton_Click);
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(246, 374);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
			this.m_OK_Button.TabIndex = 3;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// m_OpenIndicatorGroupBox
			// 
			this.m_OpenIndicatorGroupBox.Controls.Add(this.m_OpenIndicatorComboBox);
			this.m_OpenIndicatorGroupBox.Controls.Add(this.m_OpenIndicatorPropertiesButton);
			this.m_OpenIndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_OpenIndicatorGroupBox.Location = new System.Drawing.Point(8, 156);
			this.m_OpenIndicatorGroupBox.Name = "m_OpenIndicatorGroupBox";
			this.m_OpenIndicatorGroupBox.Size = new System.Drawing.Size(403, 42);
			this.m_OpenIndicatorGroupBox.TabIndex = 4;
			this.m_OpenIndicatorGroupBox.TabStop = false;
			this.m_OpenIndicatorGroupBox.Text = "Eröffnung";
			// 
			// m_OpenIndicatorComboBox
			// 
			this.m_OpenIndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_OpenIndicatorComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_OpenIndicatorComboBox.Name = "m_OpenIndicatorComboBox";
			this.m_OpenIndicatorComboBox.Size = new System.Drawing.Size(364, 21);
			this.m_OpenIndicatorComboBox.Sorted = true;
			this.m_OpenIndicatorComboBox.TabIndex = 1;
			this.m_OpenIndicatorComboBox.SelectedIndexChanged += new System.EventHandler(this.OpenIndicatorComboBox_SelectedIndexChanged);
			// 
			// m_OpenIndicatorPropertiesButton
			// 
			this.m_OpenIndicatorPropertiesButton.Location = new System.Drawing.Point(372, 16);
			this.m_OpenIndicatorPropertiesButton.Name = "m_OpenIndicatorPropertiesButton";
			this.m_OpenIndicatorPropertiesButton.Size = new System.Drawing.Size(22, 21);
			this.m_OpenIndicatorPropertiesButton.TabIndex = 0;
			this.m_OpenIndicatorPropertiesButton.Text = "...";
			this.m_OpenIndicatorPropertiesButton.Click += new System.EventHandler(this.OpenIndicatorPropertiesButton_Click);
			// 
			// m_HighIndicatorGroupBox
			// 
			this.m_HighIndicatorGroupBox.Controls.Add(this.m_HighIndicatorComboBox);
			this.m_HighIndicatorGroupBox.Controls.Add(this.m_HighIndicatorPropertiesButton);
			this.m_HighIndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_HighIndicatorGroupBox.Location = new System.Drawing.Point(8, 198);
			this.m_HighIndicatorGroupBox.Name = "m_HighIndicatorGroupBox";
			this.m_HighIndicatorGroupBox.Size = new System.Drawing.Size(403, 48);
			this.m_HighIndicatorGroupBox.TabIndex = 5;
			this.m_HighIndicatorGroupBox.TabStop = false;
			this.m_HighIndicatorGroupBox.Text = "Hoch";
			// 
			// m_HighIndicatorComboBox
			// 
			this.m_HighIndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_HighIndicatorComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_HighIndicatorComboBox.Name = "m_HighIndicatorComboBox";
			this.m_HighIndicatorComboBox.Size = new System.Drawing.Size(364, 21);
			this.m_HighIndicatorComboBox.Sorted = true;
			this.m_HighIndicatorComboBox.TabIndex = 1;
			this.m_HighIndicatorComboBox.SelectedIndexChanged += new System.EventHandler(this.HighIndicatorComboBox_SelectedIndexChanged);
			// 
			// m_HighIndicatorPropertiesButton
			// 
			this.m_HighIndicatorPropertiesButton.Location = new System.Drawing.Point(372, 16);
			this.m_HighIndicatorPropertiesButton.Name = "m_HighIndicatorPropertiesButton";
			this.m_HighIndicatorPropertiesButton.Size = new System.Drawing.Size(22, 21);
			this.m_HighIndicatorPropertiesButton.TabIndex = 0;
			this.m_HighIndicatorPropertiesButton.Text = "...";
			this.m_HighIndicatorPropertiesButton.Click += new System.EventHandler(this.HighIndicatorPropertiesButton_Click);
			// 
			// m_LowIndicatorGroupBox
			// 
			this.m_LowIndicatorGroupBox.Controls.Add(this.m_LowIndicatorComboBox);
			this.m_LowIndicatorGroupBox.Controls.Add(this.m_LowIndicatorPropertiesButton);
			this.m_LowIndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_LowIndicatorGroupBox.Location = new System.Drawing.Point(8, 246);
			this.m_LowIndicatorGroupBox.Name = "m_LowIndicatorGroupBox";
			this.m_LowIndicatorGroupBox.Size = new System.Drawing.Size(403, 48);
			this.m_LowIndicatorGroupBox.TabIndex = 6;
			this.m_LowIndicatorGroupBox.TabStop = false;
			this.m_LowIndicatorGroupBox.Text = "Tief";
			// 
			// m_LowIndicatorComboBox
			// 
			this.m_LowIndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_LowIndicatorComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_LowIndicatorComboBox.Name = "m_LowIndicatorComboBox";
			this.m_LowIndicatorComboBox.Size = new System.Drawing.Size(364, 21);
			this.m_LowIndicatorComboBox.Sorted = true;
			this.m_LowIndicatorComboBox.TabIndex = 1;
			this.m_LowIndicatorComboBox.SelectedIndexChanged += new System.EventHandler(this.LowIndicatorComboBox_SelectedIndexChanged);
			// 
			// m_LowIndicatorPropertiesButton
			// 
			this.m_LowIndicatorPropertiesButton.Location = new System.Drawing.Point(372, 16);
			this.m_LowIndicatorPropertiesButton.Name = "m_LowIndicatorPropertiesButton";
			this.m_LowIndicatorPropertiesButton.Size = new System.Drawing.Size(22, 21);
			this.m_LowIndicatorPropertiesButton.TabIndex = 0;
			this.m_LowIndicatorPropertiesButton.Text = "...";
			this.m_LowIndicatorPropertiesButton.Click += new System.EventHandler(this.LowIndicatorPropertiesButton_Click);
			// 
			// m_CloseIndicatorGroupBox
			// 
			this.m_CloseIndicatorGroupBox.Controls.Add(this.m_CloseIndicatorComboBox);
			this.m_CloseIndicatorGroupBox.Controls.Add(this.m_CloseIndicatorPropertiesButton);
			this.m_CloseIndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_CloseIndicatorGroupBox.Location = new System.Drawing.Point(8, 294);
			this.m_CloseIndicatorGroupBox.Name = "m_CloseIndicatorGroupBox";
			this.m_CloseIndicatorGroupBox.Size = new System.Drawing.Size(403, 48);
			this.m_CloseIndicatorGroupBox.TabIndex = 7;
			this.m_CloseIndicatorGroupBox.TabStop = false;
			this.m_CloseIndicatorGroupBox.Text = "Schluss";
			// 
			// m_CloseIndicatorComboBox
			// 
			this.m_CloseIndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_CloseIndicatorComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_CloseIndicatorComboBox.Name = "m_CloseIndicatorComboBox";
			this.m_CloseIndicatorComboBox.Size = new System.Drawing.Size(364, 21);
			this.m_CloseIndicatorComboBox.Sorted = true;
			this.m_CloseIndicatorComboBox.TabIndex = 1;
			this.m_CloseIndicatorComboBox.SelectedIndexChanged += new System.EventHandler(this.CloseIndicatorComboBox_SelectedIndexChanged);
			// 
			// m_CloseIndicatorPropertiesButton
			// 
			this.m_CloseIndicatorPropertiesButton.Location = new System.Drawing.Point(372, 16);
			this.m_CloseIndicatorPropertiesButton.Name = "m_CloseIndicatorPropertiesButton";
			this.m_CloseIndicatorPropertiesButton.Size = new System.Drawing.Size(22, 21);
			this.m_CloseIndicatorPropertiesButton.TabIndex = 0;
			this.m_CloseIndicatorPropertiesButton.Text = "...";
			this.m_CloseIndicatorPropertiesButton.Click += new System.EventHandler(this.CloseIndicatorPropertiesButton_Click);
			// 
			// m_LogScaleCheckBox
			// 
			this.m_LogScaleCheckBox.AutoSize = true;
			this.m_LogScaleCheckBox.Location = new System.Drawing.Point(8, 348);
			this.m_LogScaleCheckBox.Name = "m_LogScaleCheckBox";
			this.m_LogScaleCheckBox.Size = new System.Drawing.Size(153, 17);
			this.m_LogScaleCheckBox.TabIndex = 8;
			this.m_LogScaleCheckBox.Text = "Logarithmische Darstellung";
			this.m_LogScaleCheckBox.UseVisualStyleBackColor = true;
			// 
			// C_ChartAdjustmentsQuotesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(419, 403);
			this.ControlBox = false;
			this.Controls.Add(this.m_LogScaleCheckBox);
			this.Controls.Add(this.m_CloseIndicatorGroupBox);
			this.Controls.Add(this.m_LowIndicatorGroupBox);
			this.Controls.Add(this.m_HighIndicatorGroupBox);
			this.Controls.Add(this.m_OpenIndicatorGroupBox);
			this.Controls.Add(this.m_OK_Button);
			this.Controls.Add(this.m_AbortButton);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_ChartAdjustmentsQuotesForm";
			this.Padding = new System.Windows.Forms.Padding(8, 4, 8, 0);
			this.ShowInTaskbar = false;
			this.Text = "Kurse Eigenschaften";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.m_OpenIndicatorGroupBox.ResumeLayout(false);
			this.m_HighIndicatorGroupBox.ResumeLayout(false);
			this.m_LowIndicatorGroupBox.ResumeLayout(false);
			this.m_CloseIndicatorGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void RisigngColorButton_Click(object sender, System.EventArgs e)
		{
			// The label's BackColor holds the chosen colour until OK; the dialog opens on that
			// colour and a cancel leaves it unchanged.
			m_ColorDialog.Color = m_RisignColorLabel.BackColor;
			if(m_ColorDialog.ShowDialog() == DialogResult.OK)
			{
				m_RisignColorLabel.BackColor = m_ColorDialog.Color;
			}
		}

		private void FallingColorButton_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_FallingColorLabel.BackColor;
			if(m_ColorDialog.ShowDialog() == DialogResult.OK)
			{
				m_FallingColorLabel.BackColor = m_ColorDialog.Color;
			}
		}

		/// <summary>
		/// Writes the remaining control values into the clone, then serialises the clone and the
		/// original into separate buffers to find out whether anything changed.
		/// </summary>
		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			if(m_BarRadioButton.Checked)
			{
				m_Clone.ChartType = E_ChartType.Bar_Chart;
			}
			else
			{
				m_Clone.ChartType = E_ChartType.Candlestick_Chart;
			}

			m_Clone.RisingQuotesColor  = m_RisignColorLabel.BackColor;
			m_Clone.FallingQuotesColor = m_FallingColorLabel.BackColor;
			m_Clone.LogScale           = m_LogScaleCheckBox.Checked;

			C_MemorySerialisator MemorySerialisator_Clone = new C_MemorySerialisator();
			m_Clone.DataToBuffer(MemorySerialisator_Clone);

			C_MemorySerialisator MemorySerialisator_Org = new C_MemorySerialisator();
			mr_ChartAdjustmentsQuotes.DataToBuffer(MemorySerialisator_Org);

			// With a parent, the data is always copied and appended. Without one, it is copied
			// only when the buffers differ, so an unchanged dialog sends no change notice.
			if(mp_Parent != null || MemorySerialisator_Clone.Equals(MemorySerialisator_Org) == false)
			{
				// The original takes over the clone's state by reading the clone's buffer, not by
				// sharing the clone object, which Dispose later disposes.
				mr_ChartAdjustmentsQuotes.DataFromBuffer(MemorySerialisator_Clone.Reader);
				if(mp_Parent != null)
				{
					mp_Parent.UnRegisterForUpdate(this);
					mp_Parent.GetTradingSystemItemList().Append(mr_ChartAdjustmentsQuotes, 1);
					// Cleared so Dispose does not unregister from the parent a second time or
					// dispose the item that was just appended.
					mp_Parent = null;
				}
				else
				{
					mr_ChartAdjustmentsQuotes.UnRegisterForUpdate(this);
					// The form is named as sender, and TradingSystemItemChanged ignores notices
					// whose sender is itself.
					mr_ChartAdjustmentsQuotes.SendTradingSystemItemChanged(this);
				}
				// Nulling the reference stops Dispose from unregistering from the original or
				// disposing it.
				mr_ChartAdjustmentsQuotes = null;
			}

			Close();
		}

		private void m_AbortButton_Click(object sender, System.EventArgs e)
		{
			// Nothing is copied; Dispose then discards the clone and, when a parent is set, the
			// edited item as well.
			Close();
		}

		/// <summary>
		/// Rebuilds the entry for a changed indicator: it removes the selected entry and adds the
		/// indicator again, so the sorted list puts it at its position for its current text.
		/// </summary>
		public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
		{
			// Änderungen von sich selbst ignorieren.
			if(this == pSender_)
			{
				return;
			}

			// Without this guard, the remove, add and select steps below would make the
			// SelectedIndexChanged handlers create new indicators.
			mb_SelfSelect = true;

			if(rTradingSystemItem_ == m_Clone.GetOpenIndicator())
			{
				int iIndex = m_OpenIndicatorComboBox.SelectedIndex;
				// Relies on the selected entry being the clone's open indicator, which the
				// handlers and DragItemReplaced keep selected.
				m_OpenIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_OpenIndicatorComboBox.Items.Add(rTradingSystemItem_);
				m_OpenIndicatorComboBox.SelectedIndex = iIndex;
			}
			else if(rTradingSystemItem_ == m_Clone.GetHighIndicator())
			{
				int iIndex = m_HighIndicatorComboBox.SelectedIndex;
				m_HighIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_HighIndicatorComboBox.Items.Add(rTradingSystemItem_);
				m_HighIndicatorComboBox.SelectedIndex = iIndex;
			}
			else if(rTradingSystemItem_ == m_Clone.GetLowIndicator())
			{
				int iIndex = m_LowIndicatorComboBox.SelectedIndex;
				m_LowIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_LowIndicatorComboBox.Items.Add(rTradingSystemItem_);
				m_LowIndicatorComboBox.SelectedIndex = iIndex;
			}
			else if(rTradingSystemItem_ == m_Clone.GetCloseIndicator())
			{
				int iIndex = m_CloseIndicatorComboBox.SelectedIndex;
				m_CloseIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_CloseIndicatorComboBox.Items.Add(rTradingSystemItem_);
				m_CloseIndicatorComboBox.SelectedIndex = iIndex;
			}

			mb_SelfSelect = false;
		}

		public void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_)
		{
			// The parent is gone, so the item will never be appended; it is disposed here and both
			// references are cleared, so Dispose skips the parent branch.
			if(rTradingSystemItem_ == mp_Parent)
			{
				mp_Parent = null;
				mr_ChartAdjustmentsQuotes.Dispose(1);
				mr_ChartAdjustmentsQuotes = null;
				Close();
			}
			else if(rTradingSystemItem_ == mr_ChartAdjustmentsQuotes)
			{
				// Another place deleted the edited item, so Dispose must neither unregister from
				// it nor dispose it.
				mr_ChartAdjustmentsQuotes = null;
				Close();
			}
		}

		public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
		{
		}

		/// <summary>
		/// Runs when the clone's indicator has been replaced by rNewItem_. It moves the
		/// registration from the old item to the new one and swaps the combo box entry, under the
		/// same guard as TradingSystemItemChanged.
		/// </summary>
		public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
		{
			if(m_Clone.GetOpenIndicator() == rNewItem_)
			{
				rOldItem_.UnRegisterForUpdate(this);
				m_Clone.GetOpenIndicator().RegisterForUpdate(this);

				mb_SelfSelect = true;
				int iIndex = m_OpenIndicatorComboBox.SelectedIndex;
				m_OpenIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_OpenIndicatorComboBox.Items.Add(m_Clone.GetOpenIndicator());
				m_OpenIndicatorComboBox.SelectedIndex = iIndex;
				mb_SelfSelect = false;
			}
			else if(m_Clone.GetHighIndicator() == rNewItem_)
			{
				rOldItem_.UnRegisterForUpdate(this);
				m_Clone.GetHighIndicator().RegisterForUpdate(this);

				mb_SelfSelect = true;
				int iIndex = m_HighIndicatorComboBox.SelectedIndex;
				m_HighIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_HighIndicatorComboBox.Items.Add(m_Clone.GetHighIndicator());
				m_HighIndicatorComboBox.SelectedIndex = iIndex;
				mb_SelfSelect = false;
			}
			else if(m_Clone.GetLowIndicator() == rNewItem_)
			{
				rOldItem_.UnRegisterForUpdate(this);
				m_Clone.GetLowIndicator().RegisterForUpdate(this);

				mb_SelfSelect = true;
				int iIndex = m_LowIndicatorComboBox.SelectedIndex;
				m_LowIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_LowIndicatorComboBox.Items.Add(m_Clone.GetLowIndicator());
				m_LowIndicatorComboBox.SelectedIndex = iIndex;
				mb_SelfSelect = false;
			}
			else if(m_Clone.GetCloseIndicator() == rNewItem_)
			{
				rOldItem_.UnRegisterForUpdate(this);
				m_Clone.GetCloseIndicator().RegisterForUpdate(this);

				mb_SelfSelect = true;
				int iIndex = m_CloseIndicatorComboBox.SelectedIndex;
				m_CloseIndicatorComboBox.Items.RemoveAt(iIndex);
				iIndex = m_CloseIndicatorComboBox.Items.Add(m_Clone.GetCloseIndicator());
				m_CloseIndicatorComboBox.SelectedIndex = iIndex;
				mb_SelfSelect = false;
			}
		}

		public bool RegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
		{
			// The form accepts no listeners of its own, so it returns false and unregistering does
			// nothing.
			return false;
		}

		public void UnRegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
		{
		}

		/// <summary>
		/// Only factory template entries (C_Interpreter_Indicator) cause a new indicator to be
		/// built; selecting an existing indicator entry does nothing.
		/// </summary>
		private void OpenIndicatorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Änderung durch selbst ermachte Auswahl ignorieren
			if(mb_SelfSelect)
			{
				return;
			}

			// Nur, wenn auch ein Neuer Indikator ausgewählt wird, daneben auch Listbox-Einträge aufgeführt werden.
			if(m_OpenIndicatorComboBox.SelectedItem is C_Interpreter_Indicator)
			{
				// Generiere neuen Indikator
				C_Indicator l_Indicator = C_IndicatorFactory.GetFactory().GetNew(m_OpenIndicatorComboBox.SelectedItem as C_Interpreter_Indicator) as C_Indicator;
				if(l_Indicator != null)
				{
					// Den gesetzten Indikator
					m_Clone.SetOpenIndicator(l_Indicator, this);
					// Overwrites the selected template entry in place with the new indicator, so
					// the combo box shows the indicator now held by the clone.
					m_OpenIndicatorComboBox.Items[m_OpenIndicatorComboBox.SelectedIndex]=m_Clone.GetOpenIndicator();
					l_Indicator.RegisterForUpdate(this);	// Ab sofort Änderungen beobachten!

					// Opens the new indicator's property dialog at once. The registration made
					// just before means changes saved there come back through
					// TradingSystemItemChanged.
					C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
				}
				else
				{
					// The factory returned no C_Indicator, so the selection goes back to the
					// clone's current open indicator.
					m_OpenIndicatorComboBox.SelectedIndex = m_OpenIndicatorComboBox.Items.IndexOf(m_Clone.GetOpenIndicator());
				}
			}
		}

		private void OpenIndicatorPropertiesButton_Click(object sender, System.EventArgs e)
		{
			// A selected template entry is not a C_Indicator, so this button does nothing until a
			// real indicator is selected.
			C_Indicator l_Indicator = m_OpenIndicatorComboBox.SelectedItem as C_Indicator;
			if(l_Indicator != null)
			{
				C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
			}
		}

		/// <summary>
		/// Same steps as the open handler, applied to the high indicator.
		/// </summary>
		private void HighIndicatorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Änderung durch selbst ermachte Auswahl ignorieren
			if(mb_SelfSelect)
			{
				return;
			}

			// Nur, wenn auch ein Neuer Indikator ausgewählt wird, daneben auch Listbox-Einträge aufgeführt werden.
			if(m_HighIndicatorComboBox.SelectedItem is C_Interpreter_Indicator)
			{
				// Generiere neuen Indikator
				C_Indicator l_Indicator = C_IndicatorFactory.GetFactory().GetNew(m_HighIndicatorComboBox.SelectedItem as C_Interpreter_Indicator) as C_Indicator;
				if(l_Indicator != null)
				{
					// Den gesetzten Indikator
					m_Clone.SetHighIndicator(l_Indicator, this);
					m_HighIndicatorComboBox.Items[m_HighIndicatorComboBox.SelectedIndex]=m_Clone.GetHighIndicator();
					l_Indicator.RegisterForUpdate(this);	// Ab sofort Änderungen beobachten!

					C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
				}
				else
				{
					m_HighIndicatorComboBox.SelectedIndex = m_HighIndicatorComboBox.Items.IndexOf(m_Clone.GetHighIndicator());
				}
			}		
		}

		private void HighIndicatorPropertiesButton_Click(object sender, System.EventArgs e)
		{
			C_Indicator l_Indicator = m_HighIndicatorComboBox.SelectedItem as C_Indicator;
			if(l_Indicator != null)
			{
				C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
			}
		}

		/// <summary>
		/// Same steps as the open handler, applied to the low indicator.
		/// </summary>
		private void LowIndicatorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Änderung durch selbst ermachte Auswahl ignorieren
			if(mb_SelfSelect)
			{
				return;
			}

			// Nur, wenn auch ein Neuer Indikator ausgewählt wird, daneben auch Listbox-Einträge aufgeführt werden.
			if(m_LowIndicatorComboBox.SelectedItem is C_Interpreter_Indicator)
			{
				// Generiere neuen Indikator
				C_Indicator l_Indicator = C_IndicatorFactory.GetFactory().GetNew(m_LowIndicatorComboBox.SelectedItem as C_Interpreter_Indicator) as C_Indicator;
				if(l_Indicator != null)
				{
					// Den gesetzten Indikator
					m_Clone.SetLowIndicator(l_Indicator, this);
					m_LowIndicatorComboBox.Items[m_LowIndicatorComboBox.SelectedIndex]=m_Clone.GetLowIndicator();
					l_Indicator.RegisterForUpdate(this);	// Ab sofort Änderungen beobachten!

					C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
				}
				else
				{
					m_LowIndicatorComboBox.SelectedIndex = m_LowIndicatorComboBox.Items.IndexOf(m_Clone.GetLowIndicator());
				}
			}		
		}

		private void LowIndicatorPropertiesButton_Click(object sender, System.EventArgs e)
		{
			C_Indicator l_Indicator = m_LowIndicatorComboBox.SelectedItem as C_Indicator;
			if(l_Indicator != null)
			{
				C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
			}		
		}

		/// <summary>
		/// Same steps as the open handler, applied to the close indicator.
		/// </summary>
		private void CloseIndicatorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Änderung durch selbst ermachte Auswahl ignorieren
			if(mb_SelfSelect)
			{
				return;
			}

			// Nur, wenn auch ein Neuer Indikator ausgewählt wird, daneben auch Listbox-Einträge aufgeführt werden.
			if(m_CloseIndicatorComboBox.SelectedItem is C_Interpreter_Indicator)
			{
				// Generiere neuen Indikator
				C_Indicator l_Indicator = C_IndicatorFactory.GetFactory().GetNew(m_CloseIndicatorComboBox.SelectedItem as C_Interpreter_Indicator) as C_Indicator;
				if(l_Indicator != null)
				{
					// Den gesetzten Indikator
					m_Clone.SetCloseIndicator(l_Indicator, this);
					m_CloseIndicatorComboBox.Items[m_CloseIndicatorComboBox.SelectedIndex]=m_Clone.GetCloseIndicator();
					l_Indicator.RegisterForUpdate(this);	// Ab sofort Änderungen beobachten!

					C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
				}
				else
				{
					m_CloseIndicatorComboBox.SelectedIndex = m_CloseIndicatorComboBox.Items.IndexOf(m_Clone.GetCloseIndicator());
				}
			}		
		}

		private void CloseIndicatorPropertiesButton_Click(object sender, System.EventArgs e)
		{
			C_Indicator l_Indicator = m_CloseIndicatorComboBox.SelectedItem as C_Indicator;
			if(l_Indicator != null)
			{
				C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_Indicator);
			}		
		}
	}
}
