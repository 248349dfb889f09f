/*
 * A modal dialog edits a chart-adjustment signal: its draw shape, dash style, colour, period
 * shift, and the signal and indicator it uses. Every edit goes to a clone of the item, never to
 * the item itself. On OK, a new clone is appended to the parent's item list. In edit mode, the
 * clone's serialized data is copied back to the original only when it differs from the original's.
 * While open, the form listens for updates on the clone's signal and indicator so the combo boxes
 * follow outside changes; a flag keeps its own combo rebuilds from re-entering the selection
 * handlers.
 */
namespace Privibex
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;

	internal sealed class C_ChartAdjustmentsSignalPropertiesForm : System.Windows.Forms.Form, I_TradingSystemItemEditor
	{
		/// <summary>
		/// The item being edited. In edit mode it changes only when OK copies the clone's buffer
		/// into it.
		/// </summary>
		private C_ChartAdjustmentsSignal mr_ChartAdjustmentsSignal;
		/// <summary>
		/// Working copy that receives all edits. It is set to null once handed to the parent list,
		/// so Dispose leaves it alone.
		/// </summary>
		private C_ChartAdjustmentsSignal m_Clone;
		/// <summary>
		/// Used only when creating a new item, as the owner of the list the clone is appended to.
		/// </summary>
		private C_TradingSystemItem mp_Parent;
		private E_TradingSystemItemEditorFunction me_EditorFunction;
		/// <summary>
		/// True while the form itself rebuilds a combo box. The SelectedIndexChanged handlers then
		/// return early instead of creating new items from the factory.
		/// </summary>
		private bool mb_SelfSelect;
		/// <summary>
		/// Kept so the Activated handler can remove itself after its first run.
		/// </summary>
		private System.EventHandler m_ActivatedEventHandler;
		private System.Windows.Forms.GroupBox m_IndicatorGroupBox;
		private System.Windows.Forms.ComboBox m_IndicatorComboBox;
		private System.Windows.Forms.Button m_IndicatorPropertiesButton;
		private System.Windows.Forms.GroupBox m_SignalGroupBox;
		private System.Windows.Forms.ComboBox m_SignalComboBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox m_LineTypeGroupBox;
		private System.Windows.Forms.RadioButton m_CircleRadioButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown m_PeriodsShiftNumericUpDown;
		private System.Windows.Forms.GroupBox m_ColorGroupBox;
		private System.Windows.Forms.Button m_ColorButton;
		private System.Windows.Forms.Label m_ColorLabel;
		private System.Windows.Forms.Button m_AbortButton;
		private System.Windows.Forms.Button m_SignalPropertiesButton;
		private System.Windows.Forms.RadioButton m_VerticalLineRadioButton;
		private System.Windows.Forms.RadioButton m_CrossRadioButton;
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.RadioButton m_DownArrowRadioButton;
		private System.Windows.Forms.RadioButton m_UpArrowRadioButton;
		private System.Windows.Forms.RadioButton m_DashDotDotRadioButton;
		private System.Windows.Forms.RadioButton m_DashDotRadioButton;
		private System.Windows.Forms.RadioButton m_DotRadioButton;
		private System.Windows.Forms.RadioButton m_DashRadioButton;
		private System.Windows.Forms.RadioButton m_SolidRadioButton;
		private System.Windows.Forms.ColorDialog m_ColorDialog;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Dispose runs right after the modal loop ends; it unregisters and discards the clone
		/// unless OK already took ownership of it.
		/// </summary>
		public static void PropertiesDlg(C_ChartAdjustmentsSignal rChartAdjustmentsSignal_, C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eEditorFunction_)
		{
			C_ChartAdjustmentsSignalPropertiesForm m_TradingSystemResolveItemForm = new C_ChartAdjustmentsSignalPropertiesForm (rChartAdjustmentsSignal_, pParent_, eEditorFunction_);
			m_TradingSystemResolveItemForm.ShowDialog ();
			m_TradingSystemResolveItemForm.Dispose ();
		}

		private C_ChartAdjustmentsSignalPropertiesForm (C_ChartAdjustmentsSignal rChartAdjustments_, C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eEditorFunction_)
		{
			this.me_EditorFunction = eEditorFunction_;

			this.mr_ChartAdjustmentsSignal = rChartAdjustments_;
			// Edits go to this clone so that Abort can simply drop it.
			this.m_Clone = (C_ChartAdjustmentsSignal) mr_ChartAdjustmentsSignal.CloneMe ();
			this.mp_Parent = pParent_;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The combo first holds the factory's entries; picking one of type
			// C_Interpreter_Signal later builds a fresh signal from it.
			foreach (C_TradingSystemItem f_Signal in C_SignalFactory.GetFactory().GetNamesAndKeys())
			{
				m_SignalComboBox.Items.Add (f_Signal);
			}

			// Both combos are Sorted, so the index returned by Add is used to select the clone's
			// own signal rather than assuming it is last.
			int f_Index = m_SignalComboBox.Items.Add (m_Clone.GetSignal());
			m_SignalComboBox.SelectedIndex = f_Index;

			foreach (C_TradingSystemItem f_Indicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys())
			{
				m_IndicatorComboBox.Items.Add (f_Indicator);
			}

			f_Index = m_IndicatorComboBox.Items.Add (m_Clone.GetIndicator());
			m_IndicatorComboBox.SelectedIndex = f_Index;

			// If the type matches no case, no button is checked, and OK then falls through to
			// Draw_DownArrow.
			switch (m_Clone.GetSignalDrawType())
			{
				case E_SignalDrawType.Draw_Circle:
					this.m_CircleRadioButton.Checked = true;
					break;
				case E_SignalDrawType.Draw_Cross:
					this.m_CrossRadioButton.Checked = true;
					break;
				case E_SignalDrawType.Draw_VerticalLine:
					this.m_VerticalLineRadioButton.Checked = true;
					break;
				case E_SignalDrawType.Draw_UpArrow:
					this.m_UpArrowRadioButton.Checked = true;
					break;
				case E_SignalDrawType.Draw_DownArrow:
					this.m_DownArrowRadioButton.Checked = true;
					break;
			}

			// The control's range is -1000 to 1000; a stored shift outside it makes this
			// assignment throw.
			m_PeriodsShiftNumericUpDown.Value = m_Clone.PeriodsShift;

			// An unmatched style likewise leaves all buttons unchecked, and OK then stores
			// DashDotDot.
			switch (m_Clone.PenStyle)
			{
				case System.Drawing.Drawing2D.DashStyle.Solid:
					this.m_SolidRadioButton.Checked = true;
					break;
				case System.Drawing.Drawing2D.DashStyle.Dot:
					this.m_DotRadioButton.Checked = true;
					break;
				case System.Drawing.Drawing2D.DashStyle.Dash:
					this.m_DashRadioButton.Checked = true;
					break;
				case System.Drawing.Drawing2D.DashStyle.DashDot:
					this.m_DashDotRadioButton.Checked = true;
					break;
				case System.Drawing.Drawing2D.DashStyle.DashDotDot:
					this.m_DashDotDotRadioButton.Checked = true;
					break;
			}

			m_ColorLabel.BackColor = m_Clone.GetColor();

			// Registration lets TradingSystemItemChanged and DragItemReplaced refresh the combos;
			// Dispose and OK undo it.
			m_Clone.GetSignal().RegisterForUpdate (this);
			m_Clone.GetIndicator().RegisterForUpdate (this);

			C_HelpProvider.SetHelpKeyword (this, "hidd_chart_adjustments_signal.htm");

			// For a new item or a sub-item, the signal's own editor opens as soon as the dialog
			// first appears.
			if (me_EditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem
				|| me_EditorFunction == E_TradingSystemItemEditorFunction.EditSubItem)
			{
				this.m_ActivatedEventHandler = new EventHandler (C_ChartAdjustmentsSignalPropertiesForm_Activated);
				this.Activated += this.m_ActivatedEventHandler;
			}
		}

		private void C_ChartAdjustmentsSignalPropertiesForm_Activated(object sender, System.EventArgs e)
		{
			// Unsubscribing first stops the editor from reopening each time the form is
			// reactivated, for example after a nested dialog closes.
			this.Activated -= this.m_ActivatedEventHandler;

			m_Clone.GetSignal().Properties (null, E_TradingSystemItemEditorFunction.EditItem);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// The clone is null here when OK appended it as a new item, since it then belongs
				// to the parent list.
				if (m_Clone != null)
				{
					m_Clone.GetSignal().UnRegisterForUpdate (this);
					m_Clone.GetIndicator().UnRegisterForUpdate (this);
					m_Clone.Dispose (C_TradingSystemItem.E_DisposeAction.IgnoreFromParent);
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_ChartAdjustmentsSignalPropertiesForm));
			this.m_IndicatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_IndicatorComboBox = new System.Windows.Forms.ComboBox();
			this.m_IndicatorPropertiesButton = new System.Windows.Forms.Button();
			this.m_SignalGroupBox = new System.Windows.Forms.GroupBox();
			this.m_SignalComboBox = new System.Windows.Forms.ComboBox();
			this.m_SignalPropertiesButton = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_DashDotDotRadioButton = new System.Windows.Forms.RadioButton();
			this.m_DashDotRadioButton = new System.Windows.Forms.RadioButton();
			this.m_DotRadioButton = new System.Windows.Forms.RadioButton();
			this.m_DashRadioButton = new System.Windows.Forms.RadioButton();
			this.m_SolidRadioButton = new System.Windows.Forms.RadioButton();
			this.m_LineTypeGroupBox = new System.Windows.Forms.GroupBox();
			this.m_DownArrowRadioButton = new System.Windows.Forms.RadioButton();
			this.m_UpArrowRadioButton = new System.Windows.Forms.RadioButton();
			this.m_VerticalLineRadioButton = new System.Windows.Forms.RadioButton();
			this.m_CrossRadioButton = new System.Windows.Forms.RadioButton();
			this.m_CircleRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_PeriodsShiftNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_ColorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ColorButton = new System.Windows.Forms.Button();
			this.m_ColorLabel = new System.Windows.Forms.Label();
			this.m_AbortButton = new System.Windows.Forms.Button();
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_ColorDialog = new System.Windows.Forms.ColorDialog();
			this.m_IndicatorGroupBox.SuspendLayout();
			this.m_SignalGroupBox.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.m_LineTypeGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_PeriodsShiftNumericUpDown)).BeginInit();
			this.m_ColorGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_IndicatorGroupBox
			// 
			this.m_IndicatorGroupBox.Controls.Add(this.m_IndicatorComboBox);
			this.m_IndicatorGroupBox.Controls.Add(this.m_IndicatorPropertiesButton);
			this.m_IndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_IndicatorGroupBox.Location = new System.Drawing.Point(8, 48);
			this.m_IndicatorGroupBox.Name = "m_IndicatorGroupBox";
			this.m_IndicatorGroupBox.Size = new System.Drawing.Size(426, 48);
			this.m_IndicatorGroupBox.TabIndex = 1;
			this.m_IndicatorGroupBox.TabStop = false;
			this.m_IndicatorGroupBox.Text = "Indikator";
			// 
			// m_IndicatorComboBox
			// 
			this.m_IndicatorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_IndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_IndicatorComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_IndicatorComboBox.Name = "m_IndicatorComboBox";
			this.m_IndicatorComboBox.Size = new System.Drawing.Size(384, 21);
			this.m_IndicatorComboBox.Sorted = true;
			this.m_IndicatorComboBox.TabIndex = 1;
			this.m_IndicatorComboBox.SelectedIndexChanged += new System.EventHandler(this.IndicatorComboBox_SelectedIndexChanged);
			// 
			// m_IndicatorPropertiesButton
			// 
			this.m_IndicatorPropertiesButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_IndicatorPropertiesButton.Location = new System.Drawing.Point(392, 16);
			this.m_IndicatorPropertiesButton.Name = "m_IndicatorPropertiesButton";
			this.m_IndicatorPropertiesButton.Size = new System.Drawing.Size(22, 21);
			this.m_IndicatorPropertiesButton.TabIndex = 0;
			this.m_IndicatorPropertiesButton.Text = "...";
			this.m_IndicatorPropertiesButton.Click += new System.EventHandler(this.IndicatorPropertiesButton_Click);
			// 
			// m_SignalGroupBox
			// 
			this.m_SignalGroupBox.Controls.Add(this.m_SignalComboBox);
			this.m_SignalGroupBox.Controls.Add(this.m_SignalPropertiesButton);
			this.m_SignalGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_SignalGroupBox.Location = new System.Drawing.Point(8, 0);
			this.m_SignalGroupBox.Name = "m_SignalGroupBox";
			this.m_SignalGroupBox.Size = new System.Drawing.Size(426, 48);
			this.m_SignalGroupBox.TabIndex = 2;
			this.m_SignalGroupBox.TabStop = false;
			this.m_SignalGroupBox.Text = "Signal";
			// 
			// m_SignalComboBox
			// 
			this.m_SignalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_SignalComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_SignalComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_SignalComboBox.Name = "m_SignalComboBox";
			this.m_SignalComboBox.Size = new System.Drawing.Size(384, 21);
			this.m_SignalComboBox.Sorted = true;
			this.m_SignalComboBox.TabIndex = 1;
			this.m_SignalComboBox.SelectedIndexChanged += new System.EventHandler(this.SignalComboBox_SelectedIndexChanged);
			// 
			// m_SignalPropertiesButton
			// 
			this.m_SignalPropertiesButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_SignalPropertiesButton.Location = new System.Drawing.Point(394, 16);
			this.m_SignalPropertiesButton.Name = "m_SignalPropertiesButton";
			this.m_SignalPropertiesButton.Size = new System.Drawing.Size(22, 21);
			this.m_SignalPropertiesButton.TabIndex = 0;
			this.m_SignalPropertiesButton.Text = "...";
			this.m_SignalPropertiesButton.Click += new System.EventHandler(this.SignalPropertiesButton_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.m_DashDotDotRadioButton);
			this.groupBox2.Controls.Add(this.m_DashDotRadioButton);
			this.groupBox2.Controls.Add(this.m_DotRadioButton);
			this.groupBox2.Controls.Add(this.m_DashRadioButton);
			this.groupBox2.Controls.Add(this.m_SolidRadioButton);
			this.groupBox2.Location = new System.Drawing.Point(144, 104);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(88, 120);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Linientyp";
			// 
			// m_DashDotDotRadioButton
			// 
			this.m_DashDotDotRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_DashDotDotRadioButton.Image")));
			this.m_DashDotDotRadioButton.Location = new System.Drawing.Point(8, 96);
			this.m_DashDotDotRadioButton.Name = "m_DashDotDotRadioButton";
			this.m_DashDotDotRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_DashDotDotRadioButton.TabIndex = 4;
			// 
			// m_DashDotRadioButton
			// 
			this.m_DashDotRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_DashDotRadioButton.Image")));
			this.m_DashDotRadioButton.Location = new System.Drawing.Point(8, 76);
			this.m_DashDotRadioButton.Name = "m_DashDotRadioButton";
			this.m_DashDotRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_DashDotRadioButton.TabIndex = 3;
			// 
			// m_DotRadioButton
			// 
			this.m_DotRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_DotRadioButton.Image")));
			this.m_DotRadioButton.Location = new System.Drawing.Point(8, 56);
			this.m_DotRadioButton.Name = "m_DotRadioButton";
			this.m_DotRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_DotRadioButton.TabIndex = 2;
			// 
			// m_DashRadioButton
			// 
			this.m_DashRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_DashRadioButton.Image")));
			this.m_DashRadioButton.Location = new System.Drawing.Point(8, 36);
			this.m_DashRadioButton.Name = "m_DashRadioButton";
			this.m_DashRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_DashRadioButton.TabIndex = 1;
			// 
			// m_SolidRadioButton
			// 
			this.m_SolidRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_SolidRadioButton.Image")));
			this.m_SolidRadioButton.Location = new System.Drawing.Point(8, 16);
			this.m_SolidRadioButton.Name = "m_SolidRadioButton";
			this.m_SolidRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_SolidRadioButton.TabIndex = 0;
			// 
			// m_LineTypeGroupBox
			// 
			this.m_LineTypeGroupBox.Controls.Add(this.m_DownArrowRadioButton);
			this.m_LineTypeGroupBox.Controls.Add(this.m_UpArrowRadioButton);
			this.m_LineTypeGroupBox.Controls.Add(this.m_VerticalLineRadioButton);
			this.m_LineTypeGroupBox.Controls.Add(this.m_CrossRadioButton);
			this.m_LineTypeGroupBox.Controls.Add(this.m_CircleRadioButton);
			this.m_LineTypeGroupBox.Location = new System.Drawing.Point(8, 104);
			this.m_LineTypeGroupBox.Name = "m_LineTypeGroupBox";
			this.m_LineTypeGroupBox.Size = new System.Drawing.Size(128, 120);
			this.m_LineTypeGroupBox.TabIndex = 7;
			this.m_LineTypeGroupBox.TabStop = false;
			this.m_LineTypeGroupBox.Text = "Darstellung";
			// 
			// m_DownArrowRadioButton
			// 
			this.m_DownArrowRadioButton.Location = new System.Drawing.Point(8, 96);
			this.m_DownArrowRadioButton.Name = "m_DownArrowRadioButton";
			this.m_DownArrowRadioButton.Size = new System.Drawing.Size(112, 20);
			this.m_DownArrowRadioButton.TabIndex = 4;
			this.m_DownArrowRadioButton.Text = "Pfeil nach Unten";
			// 
			// m_UpArrowRadioButton
			// 
			this.m_UpArrowRadioButton.Location = new System.Drawing.Point(8, 76);
			this.m_UpArrowRadioButton.Name = "m_UpArrowRadioButton";
			this.m_UpArrowRadioButton.Size = new System.Drawing.Size(112, 20);
			this.m_UpArrowRadioButton.TabIndex = 3;
			this.m_UpArrowRadioButton.Text = "Pfeil nach Oben";
			// 
			// m_VerticalLineRadioButton
			// 
			this.m_VerticalLineRadioButton.Location = new System.Drawing.Point(8, 56);
			this.m_VerticalLineRadioButton.Name = "m_VerticalLineRadioButton";
			this.m_VerticalLineRadioButton.Size = new System.Drawing.Size(112, 20);
			this.m_VerticalLineRadioButton.TabIndex = 2;
			this.m_VerticalLineRadioButton.Text = "Senkrechte Linie";
			// 
			// m_CrossRadioButton
			// 
			this.m_CrossRadioButton.Location = new System.Drawing.Point(8, 36);
			this.m_CrossRadioButton.Name = "m_CrossRadioButton";
			this.m_CrossRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_CrossRadioButton.TabIndex = 1;
			this.m_CrossRadioButton.Text = "Kreuz";
			// 
			// m_CircleRadioButton
			// 
			this.m_CircleRadioButton.Location = new System.Drawing.Point(8, 16);
			this.m_CircleRadioButton.Name = "m_CircleRadioButton";
			this.m_CircleRadioButton.Size = new System.Drawing.Size(76, 20);
			this.m_CircleRadioButton.TabIndex = 0;
			this.m_CircleRadioButton.Text = "Kreis";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.m_PeriodsShiftNumericUpDown);
			this.groupBox1.Location = new System.Drawing.Point(240, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(192, 44);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Versatz";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(88, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Tage";
			// 
			// m_PeriodsShiftNumericUpDown
			// 
			this.m_PeriodsShiftNumericUpDown.Location = new System.Drawing.Point(8, 16);
			this.m_PeriodsShiftNumericUpDown.Maximum = new System.Decimal(new int[] {
																						 1000,
																						 0,
																						 0,
																						 0});
			this.m_PeriodsShiftNumericUpDown.Minimum = new System.Decimal(new int[] {
																						 1000,
																						 0,
																						 0,
																						 -2147483648});
			this.m_PeriodsShiftNumericUpDown.Name = "m_PeriodsShiftNumericUpDown";
			this.m_PeriodsShiftNumericUpDown.Size = new System.Drawing.Size(72, 20);
			this.m_PeriodsShiftNumericUpDown.TabIndex = 0;
			// 
			// m_ColorGroupBox
			// 
			this.m_ColorGroupBox.Controls.Add(this.m_ColorButton);
			this.m_ColorGroupBox.Controls.Add(this.m_ColorLabel);
			this.m_ColorGroupBox.Location = new System.Drawing.Point(240, 152);
			this.m_ColorGroupBox.Name = "m_ColorGroupBox";
			this.m_ColorGroupBox.Size = new System.Drawing.Size(192, 72);
			this.m_ColorGroupBox.TabIndex = 9;
			this.m_ColorGroupBox.TabStop = false;
			this.m_ColorGroupBox.Text = "Farbe";
			// 
			// m_ColorButton
			// 
			this.m_ColorButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_ColorButton.Location = new System.Drawing.Point(164, 32);
			this.m_ColorButton.Name = "m_ColorButton";
			this.m_ColorButton.Size = new System.Drawing.Size(24, 23);
			this.m_ColorButton.TabIndex = 1;
			this.m_ColorButton.Text = "...";
			this.m_ColorButton.Click += new System.EventHandler(this.ColorButton_Click);
			// 
			// m_ColorLabel
			// 
			this.m_ColorLabel.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_ColorLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_ColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_ColorLabel.ForeColor = System.Drawing.SystemColors.Control;
			this.m_ColorLabel.Location = new System.Drawing.Point(8, 16);
			this.m_ColorLabel.Name = "m_ColorLabel";
			this.m_ColorLabel.Size = new System.Drawing.Size(152, 48);
			this.m_ColorLabel.TabIndex = 0;
			// 
			// m_AbortButton
			// 
			this.m_AbortButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.m_AbortButton.Location = new System.Drawing.Point(358, 234);
			this.m_AbortButton.Name = "m_AbortButton";
			this.m_AbortButton.Size = new System.Drawing.Size(75, 23);
			this.m_AbortButton.TabIndex = 10;
			this.m_AbortButton.Text = "Abbrechen";
			this.m_AbortButton.Click += new System.EventHandler(this.m_AbortButton_Click);
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(264, 234);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
			this.m_OK_Button.TabIndex = 11;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// C_ChartAdjustmentsSignalPropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(442, 263);
			this.Controls.Add(this.m_OK_Button);
			this.Controls.Add(this.m_AbortButton);
			this.Controls.Add(this.m_ColorGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_LineTypeGroupBox);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.m_IndicatorGroupBox);
			this.Controls.Add(this.m_SignalGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "C_ChartAdjustmentsSignalPropertiesForm";
			this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
			this.ShowInTaskbar = false;
			this.Text = "Chart Signal Eigenschaften";
			this.m_IndicatorGroupBox.ResumeLayout(false);
			this.m_SignalGroupBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.m_LineTypeGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_PeriodsShiftNumericUpDown)).EndInit();
			this.m_ColorGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The checks run in a fixed order, and the last choice of each group is the fallback when
		/// nothing earlier is checked.
		/// </summary>
		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			if (this.m_CircleRadioButton.Checked)
			{
				m_Clone.SetSignalDrawType (E_SignalDrawType.Draw_Circle);
			}
			else if (this.m_CrossRadioButton.Checked)
			{
				m_Clone.SetSignalDrawType (E_SignalDrawType.Draw_Cross);
			}
			else if (this.m_VerticalLineRadioButton.Checked)
			{
				m_Clone.SetSignalDrawType (E_SignalDrawType.Draw_VerticalLine);
			}
			else if (this.m_UpArrowRadioButton.Checked)
			{
				m_Clone.SetSignalDrawType (E_SignalDrawType.Draw_UpArrow);
			}
			else
			{
				m_Clone.SetSignalDrawType (E_SignalDrawType.Draw_DownArrow);
			}

			m_Clone.PeriodsShift = (int) m_PeriodsShiftNumericUpDown.Value;
					
			if (this.m_SolidRadioButton.Checked)
			{
				m_Clone.PenStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			}
			else if (this.m_DotRadioButton.Checked)
			{
				m_Clone.PenStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			}
			else if (this.m_DashRadioButton.Checked)
			{
				m_Clone.PenStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			}
			else if (this.m_DashDotRadioButton.Checked)
			{
				m_Clone.PenStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
			}
			else
			{
				m_Clone.PenStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
			}

			m_Clone.SetColor (m_ColorLabel.BackColor);

			// The item takes its name from whichever signal is selected.
			m_Clone.Name = m_Clone.GetSignal().Name;

			// Serializing both the clone and the original lets the code detect real changes, so an
			// unchanged dialog sends no change notification.
			C_MemorySerialisator buffer = new C_MemorySerialisator();
			m_Clone.DataToBuffer (buffer);
			C_MemorySerialisator buffer2 = new C_MemorySerialisator();
			mr_ChartAdjustmentsSignal.DataToBuffer (buffer2);

			// The clone itself becomes the new item. The form stops listening to its parts and
			// drops its reference so Dispose does not destroy what the list now holds.
			if (me_EditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem)
			{
				m_Clone.GetSignal().UnRegisterForUpdate (this);
				m_Clone.GetIndicator().UnRegisterForUpdate (this);
				mp_Parent.GetTradingSystemItemList().Append (m_Clone, 1);
				m_Clone = null;
			}
			else if (! buffer.Equals (buffer2))
			{
				// The original is overwritten from the clone's serialized state and then announced
				// as changed, with this form as sender.
				mr_ChartAdjustmentsSignal.DataFromBuffer (buffer.Reader);
				mr_ChartAdjustmentsSignal.SendTradingSystemItemChanged (this);
			}

			this.Close();
		}

		/// <summary>
		/// Only a real C_Signal instance has properties to edit; a plain factory entry is ignored.
		/// </summary>
		private void SignalPropertiesButton_Click(object sender, System.EventArgs e)
		{
			C_Signal f_Signal = m_SignalComboBox.SelectedItem as C_Signal;
			if (f_Signal != null)
			{
				C_SignalFromInterpreterPropertiesDlg.PropertiesDlg (f_Signal);
			}
		}

		private void IndicatorPropertiesButton_Click(object sender, System.EventArgs e)
		{
			C_Indicator f_Indicator = m_IndicatorComboBox.SelectedItem as C_Indicator;
			if (f_Indicator != null)
			{
				C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg (f_Indicator);
			}
		}

		/// <summary>
		/// Choosing a factory entry builds a new signal, stores it in the clone, puts it in the
		/// list in place of the entry, listens to it and opens its editor. If the factory returns
		/// null, the selection goes back to the clone's current signal.
		/// </summary>
		private void SignalComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.mb_SelfSelect)
			{
				return;
			}

			if (m_SignalComboBox.SelectedItem is C_Interpreter_Signal)
			{
				C_Signal f_Signal = C_SignalFactory.GetFactory().GetNew ((C_Interpreter_Signal) m_SignalComboBox.SelectedItem) as C_Signal;
				if (f_Signal != null)
				{
					m_Clone.SetSignal (f_Signal, this);
					// From here on the list holds the instance, so that factory entry no longer
					// appears in this dialog.
					m_SignalComboBox.Items [m_SignalComboBox.SelectedIndex] = f_Signal;
					f_Signal.RegisterForUpdate (this);
					C_SignalFromInterpreterPropertiesDlg.PropertiesDlg (f_Signal);
				}
				else
				{
					m_SignalComboBox.SelectedIndex = m_SignalComboBox.Items.IndexOf (m_Clone.GetSignal());
				}
			}
		}

		/// <summary>
		/// Same flow as the signal combo, applied to indicators.
		/// </summary>
		private void IndicatorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.mb_SelfSelect)
			{
				return;
			}

			if (m_IndicatorComboBox.SelectedItem is C_Interpreter_Indicator)
			{
				C_Indicator f_Indicator = C_IndicatorFactory.GetFactory().GetNew ((C_Interpreter_Indicator) m_IndicatorComboBox.SelectedItem) as C_Indicator;
				if (f_Indicator != null)
				{
					m_Clone.SetIndicator (f_Indicator, this);
					m_IndicatorComboBox.Items [m_IndicatorComboBox.SelectedIndex] = f_Indicator;
					f_Indicator.RegisterForUpdate (this);
					C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg (f_Indicator);
				}
				else
				{
					m_IndicatorComboBox.SelectedIndex = m_IndicatorComboBox.Items.IndexOf (m_Clone.GetIndicator());
				}
			}
		}

		/// <summary>
		/// The chosen colour goes to the clone and the label at once; OK later reads the label
		/// again, so both agree.
		/// </summary>
		private void ColorButton_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_ColorLabel.BackColor;
			if (m_ColorDialog.ShowDialog() == DialogResult.OK)
			{
				m_Clone.SetColor (m_ColorDialog.Color);
				m_ColorLabel.BackColor = m_ColorDialog.Color;
			}
		}

		/// <summary>
		/// Notifications this form sent are ignored. Any other item is taken as the signal if it is
		/// the clone's signal, otherwise as the indicator. Removing and re-adding it re-sorts the
		/// list in case its display text changed.
		/// </summary>
		public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
		{
			if (Object.ReferenceEquals (this, pSender_))
			{
				return;
			}

			this.mb_SelfSelect = true;

			if (Object.ReferenceEquals (rTradingSystemItem_, m_Clone.GetSignal()))
			{
				int f_Index = m_SignalComboBox.SelectedIndex;
				m_SignalComboBox.Items.RemoveAt (f_Index);
				f_Index = m_SignalComboBox.Items.Add (rTradingSystemItem_);
				m_SignalComboBox.SelectedIndex = f_Index;
			}
			else
			{
				int f_Index = m_IndicatorComboBox.SelectedIndex;
				m_IndicatorComboBox.Items.RemoveAt (f_Index);
				f_Index = m_IndicatorComboBox.Items.Add (rTradingSystemItem_);
				m_IndicatorComboBox.SelectedIndex = f_Index;
			}

			this.mb_SelfSelect = false;
		}

		/// <summary>
		/// The form stops listening to an item once it is deleted.
		/// </summary>
		public void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_)
		{
			rTradingSystemItem_.UnRegisterForUpdate (this);
		}

		public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
		{
		}

		/// <summary>
		/// When a drag replaces the clone's indicator or signal, the registration moves from the
		/// old item to the new one. The combo entry is then swapped with the flag set, so no
		/// factory item is created.
		/// </summary>
		public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
		{
			if (Object.ReferenceEquals (m_Clone.GetIndicator(), rNewItem_))
			{
				rOldItem_.UnRegisterForUpdate (this);
				m_Clone.GetIndicator().RegisterForUpdate (this);
				
				this.mb_SelfSelect = true;

				int f_Index = m_IndicatorComboBox.SelectedIndex;
				m_IndicatorComboBox.Items.RemoveAt (f_Index);
				f_Index = m_IndicatorComboBox.Items.Add (m_Clone.GetIndicator());
				m_IndicatorComboBox.SelectedIndex = f_Index;

				this.mb_SelfSelect = false;
			}
			else if (Object.ReferenceEquals (m_Clone.GetSignal(), rNewItem_))
			{
				rOldItem_.UnRegisterForUpdate (this);
				m_Clone.GetSignal().RegisterForUpdate (this);

				this.mb_SelfSelect = true;

				int f_Index = m_SignalComboBox.SelectedIndex;
				m_SignalComboBox.Items.RemoveAt (f_Index);
				f_Index = m_SignalComboBox.Items.Add (m_Clone.GetSignal());
				m_SignalComboBox.SelectedIndex = f_Index;

				this.mb_SelfSelect = false;
			}
		}

		/// <summary>
		/// This editor takes no listeners of its own; it always reports false.
		/// </summary>
		public bool RegisterForUpdate (C_TradingSystemItem rTradingSystemItem_)
		{
			return false;
		}

		public void UnRegisterForUpdate (C_TradingSystemItem rTradingSystemItem_)
		{
		}

		/// <summary>
		/// Closing without touching the original discards every edit, because Dispose then throws
		/// the clone away.
		/// </summary>
		private void m_AbortButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
