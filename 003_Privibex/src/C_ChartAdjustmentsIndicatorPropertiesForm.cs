/*
 * Edits a chart indicator adjustment in a modal dialog that works on a copy made by CloneMe, so
 * the original changes only when OK is pressed. The constructor loads the clone's settings into
 * the controls, and the event handlers write changes back into the clone, including colour,
 * horizontal lines and a swapped indicator. On OK the controls are copied into the clone, and both
 * objects are serialised. In create mode the clone is appended to the parent's item list;
 * otherwise the original reloads the clone's buffer, but only if the two buffers differ.
 * mp_SeclectedChartHorizontalLine names the line that the right-hand fields edit, and pending
 * edits are flushed into it before the selection changes and on OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Privibex
{
	internal sealed class C_ChartAdjustmentsIndicatorPropertiesForm : System.Windows.Forms.Form, I_TradingSystemItemEditor
	{
		/**
		 * Ist der indikator, der im chartfenster angezeigt wird.
		 */
		C_ChartAdjustmentsIndicator	mr_ChartAdjustmentsIndicator;
		/**
		 * clone des originals
		 */
		C_ChartAdjustmentsIndicator	m_Clone							= null;
		
		/// <summary>
		/// Parent whose item list receives the clone; it is read only when OK is pressed in
		/// CreateNewItem mode.
		/// </summary>
		C_TradingSystemItem			mp_Parent						= null;
		
		/// <summary>
		/// Decides whether OK appends the clone as a new item or copies its data into the original,
		/// and whether the indicator's own dialog opens on first activation.
		/// </summary>
		E_TradingSystemItemEditorFunction me_EditorFunction;
		
		/// <summary>
		/// Set while this form swaps combo entries itself, so
		/// IndicatorComboBox_SelectedIndexChanged ignores those programmatic selection changes.
		/// </summary>
		bool						mb_SelfSelect					= false;

		/// <summary>
		/// Horizontal line whose style, colour and value are shown in the right-hand fields; null
		/// when none is selected, and then flushing does nothing.
		/// </summary>
		C_ChartHorizontalLine		mp_SeclectedChartHorizontalLine	= null;
		
		/// <summary>
		/// Kept in a field so the handler can detach itself the first time it runs.
		/// </summary>
		System.EventHandler			m_ActivatedEventHandler			= null;
		
		private System.Windows.Forms.TabControl m_TabControl;
		private System.Windows.Forms.Button 	m_AbortButton;
		private System.Windows.Forms.Button 	m_OK_Button;
		
		private System.Windows.Forms.TabPage 	m_IndicatorTabPage;
		private System.Windows.Forms.TabPage 	m_HorizLinesTabPage;
		private System.Windows.Forms.GroupBox 	m_IndicatorGroupBox;
		private System.Windows.Forms.Button 	m_IndicatorPropertiesButton;
		private System.Windows.Forms.ComboBox 	m_IndicatorComboBox;
		private System.Windows.Forms.GroupBox 	m_ColorGroupBox;
		private System.Windows.Forms.Label 		m_ColorLabel;
		private System.Windows.Forms.Button 	m_ColorButton;
		private System.Windows.Forms.GroupBox 	m_ScaleGroupBox;
		private System.Windows.Forms.RadioButton m_ScaleChartRadioButton;
		private System.Windows.Forms.RadioButton m_ScaleOwnRadioButton;
		private System.Windows.Forms.NumericUpDown m_PeriodsShiftNumericUpDown;
		private System.Windows.Forms.Label 		label1;
		private System.Windows.Forms.GroupBox 	m_LineTypeGroupBox;
		private System.Windows.Forms.RadioButton m_SolidRadioButton;
		private System.Windows.Forms.RadioButton m_DashLineRadioButton;
		private System.Windows.Forms.RadioButton m_DotLineRadioButton;
		private System.Windows.Forms.RadioButton m_DashDotRadioButton;
		private System.Windows.Forms.RadioButton m_DashDotDotRadioButton;
		private System.Windows.Forms.RadioButton m_InvisibleRadioButton;
		private System.Windows.Forms.RadioButton m_VerticalLineRadioButton;
		private System.Windows.Forms.RadioButton m_CircleRadioButton;
		private System.Windows.Forms.NumericUpDown m_DiameterNumericUpDown;
		private System.Windows.Forms.Label 		m_DiameterLabel;
		private System.Windows.Forms.GroupBox 	groupBox2;
		private System.Windows.Forms.TextBox 	m_HLineValueTextBox;
		private System.Windows.Forms.Label 		label3;
		private System.Windows.Forms.GroupBox 	m_HLineColorGroupBox;
		private System.Windows.Forms.Button 	m_HLineColorButton;
		private System.Windows.Forms.Label 		m_HLineColorLabel;
		private System.Windows.Forms.RadioButton m_HLineDashDotDotRadioButton;
		private System.Windows.Forms.RadioButton m_HLineDashDotRadioButton;
		private System.Windows.Forms.RadioButton m_HLineDotRadioButton;
		private System.Windows.Forms.RadioButton m_HLineDashRadioButton;
		private System.Windows.Forms.RadioButton m_HLineSolidRadioButton;
		private System.Windows.Forms.GroupBox 	m_HLinesGroupBox;
		private System.Windows.Forms.ListBox 	m_HLinesListBox;
		private System.Windows.Forms.Button 	m_HLineAddButton;
		private System.Windows.Forms.Button 	m_HLineRemoveButton;
		private System.Windows.Forms.ColorDialog m_ColorDialog;
		private System.Windows.Forms.GroupBox 	m_DaysShiftGroupBox;
		private System.Windows.Forms.CheckBox 	m_DoNotBreakLineCheckBox;
		private System.Windows.Forms.CheckBox 	m_LogScaleCheckBox;
		private System.Windows.Forms.CheckBox 	m_ShowNameCheckBox;


		private System.ComponentModel.Container components = null;

		/**
		 * static funktion wird aufgerufen um den dialog zu aktiveren
		 */
		public static void PropertiesDlg(C_ChartAdjustmentsIndicator rChartAdjustmentsIndicator_, C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eEditorFunction_)
		{
			// The form is private, so this is its only entry point; after ShowDialog returns,
			// Dispose releases the clone unless OK in create mode handed it to the parent.
			C_ChartAdjustmentsIndicatorPropertiesForm p = new C_ChartAdjustmentsIndicatorPropertiesForm(rChartAdjustmentsIndicator_, pParent_, eEditorFunction_);
			
			p.ShowDialog();
			
			p.Dispose();
		}
		
		private C_ChartAdjustmentsIndicatorPropertiesForm( C_ChartAdjustmentsIndicator rChartAdjustmentsIndicator_,
													       C_TradingSystemItem pParent_,
													       E_TradingSystemItemEditorFunction
														   eEditorFunction_ )
		{
			me_EditorFunction	= eEditorFunction_;

			mr_ChartAdjustmentsIndicator = rChartAdjustmentsIndicator_;

			// All edits go to this copy; the original is touched only in OK_Button_Click.
			m_Clone = (C_ChartAdjustmentsIndicator) mr_ChartAdjustmentsIndicator.CloneMe(); 
			
			mp_Parent = pParent_;

			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Defaults for the horizontal-line fields before any line is loaded.
			m_HLineValueTextBox.Text	= "";
			m_HLineSolidRadioButton.Checked = true;
			m_HLineColorLabel.BackColor	= Color.Black;
			
			foreach( C_TradingSystemItem pIndicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys() )
			{
				m_IndicatorComboBox.Items.Add(pIndicator);
			}
			
			// The clone's current indicator is added after the factory entries; the combo is
			// sorted, so the index returned by Add is used to select it.
			int iIndex = m_IndicatorComboBox.Items.Add(m_Clone.GetIndicator());

			m_IndicatorComboBox.SelectedIndex = iIndex;
			
			m_ColorLabel.BackColor	= m_Clone.Color;
			
			if( m_Clone.ScaleWithChart )
			{
				m_ScaleChartRadioButton.Checked = true;
			}
			else
			{
				m_ScaleOwnRadioButton.Checked = true;
			}
			
			m_LogScaleCheckBox.Checked = m_Clone.LogScale;
			
			// NumericUpDown throws if Value lies outside its range, which is -1000..1000 here
			// (0..99 for the diameter below).
			m_PeriodsShiftNumericUpDown.Value = m_Clone.PeriodsShift;
				
			// With no default case, an unmatched style leaves every radio button unchecked, and
			// TransferDataToClone then maps that to VerticalLines.
			switch( m_Clone.PenStyle )
            {
            	case E_ChartPenStyle.Solid			:
					m_SolidRadioButton.Checked = true;
					break;
				case E_ChartPenStyle.Dot			:
					m_DotLineRadioButton.Checked = true;
					break;
				case E_ChartPenStyle.Dash			:
					m_DashLineRadioButton.Checked = true;
					break;
				case E_ChartPenStyle.DashDot		:
					m_DashDotRadioButton.Checked = true;
					break;
				case E_ChartPenStyle.DashDotDot		:
					m_DashDotDotRadioButton.Checked = true;
					break;
            	case E_ChartPenStyle.Circle			:
            		m_CircleRadioButton.Checked = true;
            		break;
            	case E_ChartPenStyle.Invisible		:
            		m_InvisibleRadioButton.Checked = true;
					break;
            	case E_ChartPenStyle.VerticalLines	:
            		m_VerticalLineRadioButton.Checked = true;
            		break;
            }
			
			m_DoNotBreakLineCheckBox.Checked	= m_Clone.DoNotBreakLine;
			
			m_DiameterNumericUpDown.Value		= m_Clone.CircleDiameter;
			
			foreach( C_ChartHorizontalLine pChartHorizontalLine in m_Clone.GetHorizontalLines() )
			{
				m_HLinesListBox.Items.Add(pChartHorizontalLine);
			}
			
			// With no lines, "0.0" is ready to be added at once, and Remove stays disabled until a
			// line exists.
			if( m_Clone.GetHorizontalLines().Count == 0 )
			{			
				m_HLineSolidRadioButton.Checked = true;
				m_HLineColorLabel.BackColor		= Color.Black;
				m_HLineValueTextBox.Text		= "0.0";
				
				m_HLineRemoveButton.Enabled = false;
			}
			
			m_ShowNameCheckBox.Checked = m_Clone.ShowName;

			// Registering makes the indicator call TradingSystemItemChanged and DragItemReplaced
			// on this form while it is open; Dispose undoes it.
			m_Clone.GetIndicator().RegisterForUpdate(this);
				
			C_HelpProvider.SetHelpKeyword(this, "hidd_chart_adjustments_indikator_frame.htm");
			
			// For a new item or a sub-item, the indicator's own property dialog is opened once the
			// form first becomes active.
			if( me_EditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem ||
				me_EditorFunction == E_TradingSystemItemEditorFunction.EditSubItem     )
			{
				m_ActivatedEventHandler = new EventHandler(C_ChartAdjustmentsIndicatorPropertiesForm_Activated);
                this.Activated += m_ActivatedEventHandler;
			}
		}

		void C_ChartAdjustmentsIndicatorPropertiesForm_Activated(object sender, EventArgs e)
		{
            // Detached first, because the form is activated again when the nested dialog closes,
            // and that would open the dialog a second time.
            this.Activated -= m_ActivatedEventHandler;

			m_Clone.GetIndicator().Properties(null, E_TradingSystemItemEditorFunction.EditItem);
		}
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				
				if( m_Clone != null )
				{
					// m_Clone is null here only after OK in create mode, when the parent's list
					// owns it and it must not be disposed.
					m_Clone.GetIndicator().UnRegisterForUpdate(this);
					
					m_Clone.Dispose(C_TradingSystemItem.E_DisposeAction.IgnoreFromParent);
				}
			}
			
			base.Dispose(disposing);
		}
		
		double GetHLineValue()
		{
			NumberFormatInfo	l_numberFormat		= CultureInfo.CurrentCulture.NumberFormat;
			// A typed "." becomes the culture's decimal separator, so "1.5" parses as 1.5 under a
			// comma-decimal culture ("1,5"); thousands separators are not allowed by the styles
			// below.
			string				l_strValue			= m_HLineValueTextBox.Text.Replace(".", l_numberFormat.NumberDecimalSeparator);
			double				l_value				= Double.NaN;
			
			if (!Double.TryParse(l_strValue,
					NumberStyles.AllowLeadingWhite		|
						NumberStyles.AllowTrailingWhite	|
						NumberStyles.AllowLeadingSign	|
						NumberStyles.AllowDecimalPoint,
					CultureInfo.CurrentCulture,
					out l_value))
			{
				// On invalid text the user hears a beep and the cursor returns to the field; NaN
				// is the failure signal every caller checks.
				Interaction.Beep();
				m_HLineValueTextBox.Focus();
				
				return Double.NaN;
			}
			
			return l_value;
		}
		
		DashStyle GetHLineDashStyle()
		{
			if( m_HLineSolidRadioButton.Checked )
			{
				return DashStyle.Solid;
			}
			else if( m_HLineDashRadioButton.Checked )
			{
				return DashStyle.Dash;
			}
			else if( m_HLineDotRadioButton.Checked )
			{
				return DashStyle.Dot;
			}
			else if( m_HLineDashDotRadioButton.Checked )
			{
				return DashStyle.DashDot;
			}
			else if( m_HLineDashDotDotRadioButton.Checked )
			{
				return DashStyle.DashDotDot;
			}
			
			// Reached only when no line-type button is checked.
			return DashStyle.Solid;
		}

		/// <summary>
		/// Writes the right-hand fields into the selected line and returns true when nothing is
		/// selected. On an unparsable value, style and colour are already applied but the value is
		/// not, and false is returned.
		/// </summary>
		bool DataToSeclectedChartHorizontalLine()
		{
			if( mp_SeclectedChartHorizontalLine != null )
			{
				mp_SeclectedChartHorizontalLine.SetPenStyle(GetHLineDashStyle());

				mp_SeclectedChartHorizontalLine.SetColor(m_HLineColorLabel.BackColor);
				
				double l_value = GetHLineValue();
				
				if( Double.IsNaN(l_value) )
				{
					m_HLineValueTextBox.Focus();
					
					return false;
				}
				
				mp_SeclectedChartHorizontalLine.SetValue(l_value);
			}
			
			return true;
		}

		void SelectHorizontalLine(C_ChartHorizontalLine pChartHorizontalLine_)
		{
			// The old line gets any pending edits before the fields are overwritten; a failed
			// value parse only keeps that line's old value.
			DataToSeclectedChartHorizontalLine();

			mp_SeclectedChartHorizontalLine = pChartHorizontalLine_;

			if( pChartHorizontalLine_ != null )
			{				
				switch( pChartHorizontalLine_.GetPenStyle() )
                {
	                case DashStyle.Solid			:
						m_HLineSolidRadioButton.Checked = true;
						break;
					case DashStyle.Dash			:
						m_HLineDashRadioButton.Checked = true;
						break;
					case DashStyle.Dot			:
						m_HLineDotRadioButton.Checked = true;
						break;
					case DashStyle.DashDot		:
						m_HLineDashDotRadioButton.Checked = true;
						break;
					case DashStyle.DashDotDot	:
						m_HLineDashDotDotRadioButton.Checked = true;
						break;
				}			
				
				m_HLineColorLabel.BackColor	= pChartHorizontalLine_.GetColor();
			
				// ToString uses the current culture, which GetHLineValue reads back.
				m_HLineValueTextBox.Text	= pChartHorizontalLine_.GetValue().ToString();
			}
		}

		/// <summary>
		/// Copies every control into the clone and returns false only when the selected horizontal
		/// line has an invalid value; the earlier settings stay written to the clone in that case.
		/// </summary>
		bool TransferDataToClone()
		{
			if( m_SolidRadioButton.Checked )
            {
            	m_Clone.PenStyle = E_ChartPenStyle.Solid;
            }
			else if( m_DotLineRadioButton.Checked )
			{
				m_Clone.PenStyle = E_ChartPenStyle.Dot;
			}
			else if( m_DashLineRadioButton.Checked )
			{
				m_Clone.PenStyle = E_ChartPenStyle.Dash;
			}
			else if( m_DashDotRadioButton.Checked )
			{
				m_Clone.PenStyle = E_ChartPenStyle.DashDot;
			}
			else if( m_DashDotDotRadioButton.Checked )
			{
				m_Clone.PenStyle = E_ChartPenStyle.DashDotDot;
			}
			else if( m_CircleRadioButton.Checked )
			{
				m_Clone.PenStyle = E_ChartPenStyle.Circle;
			}
			else if( m_InvisibleRadioButton.Checked )
			{
				m_Clone.PenStyle = E_ChartPenStyle.Invisible;
			}
            else
			{
				m_Clone.PenStyle = E_ChartPenStyle.VerticalLines;
			}
			
			m_Clone.DoNotBreakLine			= m_DoNotBreakLineCheckBox.Checked;
			
			m_Clone.Color					= m_ColorLabel.BackColor;
			
			m_Clone.ScaleWithChart			= m_ScaleChartRadioButton.Checked;
			
			m_Clone.LogScale				= m_LogScaleCheckBox.Checked;
			
			// The decimal controls hold whole numbers within their ranges, so the int casts do not
			// lose anything.
			m_Clone.PeriodsShift			= (int) m_PeriodsShiftNumericUpDown.Value;
			
			m_Clone.CircleDiameter			= (int) m_DiameterNumericUpDown.Value;
			
			m_Clone.ShowName				= m_ShowNameCheckBox.Checked;

			if( DataToSeclectedChartHorizontalLine() == false )
			{
				return false;
			}

			// The item name always follows the chosen indicator's name.
			m_Clone.Name = m_Clone.GetIndicator().Name;
			
			return true;
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(C_ChartAdjustmentsIndicatorPropertiesForm));
            this.m_TabControl = new System.Windows.Forms.TabControl();
            this.m_IndicatorTabPage = new System.Windows.Forms.TabPage();
            this.m_LineTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DoNotBreakLineCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DiameterLabel = new System.Windows.Forms.Label();
            this.m_DiameterNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_CircleRadioButton = new System.Windows.Forms.RadioButton();
            this.m_InvisibleRadioButton = new System.Windows.Forms.RadioButton();
            this.m_VerticalLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DashDotDotRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DashDotRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DotLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DashLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SolidRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DaysShiftGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_PeriodsShiftNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_ScaleGroupBox = new System.Windows.Forms.GroupBox();
            this.m_LogScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ScaleOwnRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ScaleChartRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ColorGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ColorButton = new System.Windows.Forms.Button();
            this.m_ColorLabel = new System.Windows.Forms.Label();
            this.m_IndicatorGroupBox = new System.Windows.Forms.GroupBox();
            this.m_IndicatorComboBox = new System.Windows.Forms.ComboBox();
            this.m_IndicatorPropertiesButton = new System.Windows.Forms.Button();
            this.m_HorizLinesTabPage = new System.Windows.Forms.TabPage();
            this.m_HLinesGroupBox = new System.Windows.Forms.GroupBox();
            this.m_HLineRemoveButton = new System.Windows.Forms.Button();
            this.m_HLineAddButton = new System.Windows.Forms.Button();
            this.m_HLinesListBox = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_HLineValueTextBox = new System.Windows.Forms.TextBox();
            this.m_HLineColorGroupBox = new System.Windows.Forms.GroupBox();
            this.m_HLineColorButton = new System.Windows.Forms.Button();
            this.m_HLineColorLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_HLineDashDotDotRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HLineDashDotRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HLineDotRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HLineDashRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HLineSolidRadioButton = new System.Windows.Forms.RadioButton();
            this.m_AbortButton = new System.Windows.Forms.Button();
            this.m_OK_Button = new System.Windows.Forms.Button();
            this.m_ColorDialog = new System.Windows.Forms.ColorDialog();
            this.m_ShowNameCheckBox = new System.Windows.Forms.CheckBox();
            this.m_TabControl.SuspendLayout();
            this.m_IndicatorTabPage.SuspendLayout();
            this.m_LineTypeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_DiameterNumericUpDown)).BeginInit();
            this.m_DaysShiftGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PeriodsShiftNumericUpDown)).BeginInit();
            this.m_ScaleGroupBox.SuspendLayout();
            this.m_ColorGroupBox.SuspendLayout();
            this.m_IndicatorGroupBox.SuspendLayout();
            this.m_HorizLinesTabPage.SuspendLayout();
            this.m_HLinesGroupBox.SuspendLayout();
            this.m_HLineColorGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabControl
            // 
            this.m_TabControl.Controls.Add(this.m_IndicatorTabPage);
            this.m_TabControl.Controls.Add(this.m_HorizLinesTabPage);
            this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TabControl.Location = new System.Drawing.Point(0, 0);
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.SelectedIndex = 0;
            this.m_TabControl.Size = new System.Drawing.Size(426, 287);
            this.m_TabControl.TabIndex = 0;
            // 
            // m_IndicatorTabPage
            // 
            this.m_IndicatorTabPage.Controls.Add(this.m_ShowNameCheckBox);
            this.m_IndicatorTabPage.Controls.Add(this.m_LineTypeGroupBox);
            this.m_IndicatorTabPage.Controls.Add(this.m_DaysShiftGroupBox);
            this.m_IndicatorTabPage.Controls.Add(this.m_ScaleGroupBox);
            this.m_IndicatorTabPage.Controls.Add(this.m_ColorGroupBox);
            this.m_IndicatorTabPage.Controls.Add(this.m_IndicatorGroupBox);
            this.m_IndicatorTabPage.Location = new System.Drawing.Point(4, 22);
            this.m_IndicatorTabPage.Name = "m_IndicatorTabPage";
            this.m_IndicatorTabPage.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.m_IndicatorTabPage.Size = new System.Drawing.Size(418, 261);
            this.m_IndicatorTabPage.TabIndex = 0;
            this.m_IndicatorTabPage.Text = "Indikator";
            // 
            // m_LineTypeGroupBox
            // 
            this.m_LineTypeGroupBox.Controls.Add(this.m_DoNotBreakLineCheckBox);
            this.m_LineTypeGroupBox.Controls.Add(this.m_DiameterLabel);
            this.m_LineTypeGroupBox.Controls.Add(this.m_DiameterNumericUpDown);
            this.m_LineTypeGroupBox.Controls.Add(this.m_CircleRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_InvisibleRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_VerticalLineRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_DashDotDotRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_DashDotRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_DotLineRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_DashLineRadioButton);
            this.m_LineTypeGroupBox.Controls.Add(this.m_SolidRadioButton);
            this.m_LineTypeGroupBox.Location = new System.Drawing.Point(208, 52);
            this.m_LineTypeGroupBox.Name = "m_LineTypeGroupBox";
            this.m_LineTypeGroupBox.Size = new System.Drawing.Size(204, 180);
            this.m_LineTypeGroupBox.TabIndex = 4;
            this.m_LineTypeGroupBox.TabStop = false;
            this.m_LineTypeGroupBox.Text = "Linientyp";
            // 
            // m_DoNotBreakLineCheckBox
            // 
            this.m_DoNotBreakLineCheckBox.Location = new System.Drawing.Point(84, 32);
            this.m_DoNotBreakLineCheckBox.Name = "m_DoNotBreakLineCheckBox";
            this.m_DoNotBreakLineCheckBox.Size = new System.Drawing.Size(104, 72);
            this.m_DoNotBreakLineCheckBox.TabIndex = 10;
            this.m_DoNotBreakLineCheckBox.Text = "Linie bei ungültigen Werten nicht unterbrechen";
            // 
            // m_DiameterLabel
            // 
            this.m_DiameterLabel.Location = new System.Drawing.Point(124, 160);
            this.m_DiameterLabel.Name = "m_DiameterLabel";
            this.m_DiameterLabel.Size = new System.Drawing.Size(72, 16);
            this.m_DiameterLabel.TabIndex = 9;
            this.m_DiameterLabel.Text = "Durchmesser";
            // 
            // m_DiameterNumericUpDown
            // 
            this.m_DiameterNumericUpDown.Location = new System.Drawing.Point(80, 156);
            this.m_DiameterNumericUpDown.Maximum = new System.Decimal(new int[] {
								99,
								0,
								0,
								0});
            this.m_DiameterNumericUpDown.Name = "m_DiameterNumericUpDown";
            this.m_DiameterNumericUpDown.Size = new System.Drawing.Size(44, 20);
            this.m_DiameterNumericUpDown.TabIndex = 8;
            // 
            // m_CircleRadioButton
            // 
            this.m_CircleRadioButton.Location = new System.Drawing.Point(8, 156);
            this.m_CircleRadioButton.Name = "m_CircleRadioButton";
            this.m_CircleRadioButton.Size = new System.Drawing.Size(56, 20);
            this.m_CircleRadioButton.TabIndex = 7;
            this.m_CircleRadioButton.Text = "Kreise";
            // 
            // m_InvisibleRadioButton
            // 
            this.m_InvisibleRadioButton.Location = new System.Drawing.Point(8, 116);
            this.m_InvisibleRadioButton.Name = "m_InvisibleRadioButton";
            this.m_InvisibleRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_InvisibleRadioButton.TabIndex = 6;
            this.m_InvisibleRadioButton.Text = "Unsichtbar";
            // 
            // m_VerticalLineRadioButton
            // 
            this.m_VerticalLineRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_VerticalLineRadioButton.Image")));
            this.m_VerticalLineRadioButton.Location = new System.Drawing.Point(8, 136);
            this.m_VerticalLineRadioButton.Name = "m_VerticalLineRadioButton";
            this.m_VerticalLineRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_VerticalLineRadioButton.TabIndex = 5;
            // 
            // m_DashDotDotRadioButton
            // 
            this.m_DashDotDotRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_DashDotDotRadioButton.Image")));
            this.m_DashDotDotRadioButton.Location = new System.Drawing.Point(8, 96);
            this.m_DashDotDotRadioButton.Name = "m_DashDotDotRadioButton";
            this.m_DashDotDotRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_DashDotDotRadioButton.TabIndex = 4;
            // 
            // m_DashDotRadioButton
            // 
            this.m_DashDotRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_DashDotRadioButton.Image")));
            this.m_DashDotRadioButton.Location = new System.Drawing.Point(8, 76);
            this.m_DashDotRadioButton.Name = "m_DashDotRadioButton";
            this.m_DashDotRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_DashDotRadioButton.TabIndex = 3;
            // 
            // m_DotLineRadioButton
            // 
            this.m_DotLineRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_DotLineRadioButton.Image")));
            this.m_DotLineRadioButton.Location = new System.Drawing.Point(8, 56);
            this.m_DotLineRadioButton.Name = "m_DotLineRadioButton";
            this.m_DotLineRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_DotLineRadioButton.TabIndex = 2;
            // 
            // m_DashLineRadioButton
            // 
            this.m_DashLineRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_DashLineRadioButton.Image")));
            this.m_DashLineRadioButton.Location = new System.Drawing.Point(8, 36);
            this.m_DashLineRadioButton.Name = "m_DashLineRadioButton";
            this.m_DashLineRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_DashLineRadioButton.TabIndex = 1;
            // 
            // m_SolidRadioButton
            // 
            this.m_SolidRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_SolidRadioButton.Image")));
            this.m_SolidRadioButton.Location = new System.Drawing.Point(8, 16);
            this.m_SolidRadioButton.Name = "m_SolidRadioButton";
            this.m_SolidRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_SolidRadioButton.TabIndex = 0;
            // 
            // m_DaysShiftGroupBox
            // 
            this.m_DaysShiftGroupBox.Controls.Add(this.label1);
            this.m_DaysShiftGroupBox.Controls.Add(this.m_PeriodsShiftNumericUpDown);
            this.m_DaysShiftGroupBox.Location = new System.Drawing.Point(8, 188);
            this.m_DaysShiftGroupBox.Name = "m_DaysShiftGroupBox";
            this.m_DaysShiftGroupBox.Size = new System.Drawing.Size(192, 44);
            this.m_DaysShiftGroupBox.TabIndex = 3;
            this.m_DaysShiftGroupBox.TabStop = false;
            this.m_DaysShiftGroupBox.Text = "Versatz";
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
            // m_ScaleGroupBox
            // 
            this.m_ScaleGroupBox.Controls.Add(this.m_LogScaleCheckBox);
            this.m_ScaleGroupBox.Controls.Add(this.m_ScaleOwnRadioButton);
            this.m_ScaleGroupBox.Controls.Add(this.m_ScaleChartRadioButton);
            this.m_ScaleGroupBox.Location = new System.Drawing.Point(8, 116);
            this.m_ScaleGroupBox.Name = "m_ScaleGroupBox";
            this.m_ScaleGroupBox.Size = new System.Drawing.Size(192, 68);
            this.m_ScaleGroupBox.TabIndex = 2;
            this.m_ScaleGroupBox.TabStop = false;
            this.m_ScaleGroupBox.Text = "Skalierung";
            // 
            // m_LogScaleCheckBox
            // 
            this.m_LogScaleCheckBox.AutoSize = true;
            this.m_LogScaleCheckBox.Location = new System.Drawing.Point(95, 45);
            this.m_LogScaleCheckBox.Name = "m_LogScaleCheckBox";
            this.m_LogScaleCheckBox.Size = new System.Drawing.Size(91, 17);
            this.m_LogScaleCheckBox.TabIndex = 3;
            this.m_LogScaleCheckBox.Text = "Logarithmisch";
            this.m_LogScaleCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_ScaleOwnRadioButton
            // 
            this.m_ScaleOwnRadioButton.Location = new System.Drawing.Point(8, 40);
            this.m_ScaleOwnRadioButton.Name = "m_ScaleOwnRadioButton";
            this.m_ScaleOwnRadioButton.Size = new System.Drawing.Size(104, 24);
            this.m_ScaleOwnRadioButton.TabIndex = 1;
            this.m_ScaleOwnRadioButton.Text = "Eigene";
            // 
            // m_ScaleChartRadioButton
            // 
            this.m_ScaleChartRadioButton.Location = new System.Drawing.Point(8, 16);
            this.m_ScaleChartRadioButton.Name = "m_ScaleChartRadioButton";
            this.m_ScaleChartRadioButton.Size = new System.Drawing.Size(104, 24);
            this.m_ScaleChartRadioButton.TabIndex = 0;
            this.m_ScaleChartRadioButton.Text = "Mit den Kursen";
            // 
            // m_ColorGroupBox
            // 
            this.m_ColorGroupBox.Controls.Add(this.m_ColorButton);
            this.m_ColorGroupBox.Controls.Add(this.m_ColorLabel);
            this.m_ColorGroupBox.Location = new System.Drawing.Point(8, 52);
            this.m_ColorGroupBox.Name = "m_ColorGroupBox";
            this.m_ColorGroupBox.Size = new System.Drawing.Size(188, 60);
            this.m_ColorGroupBox.TabIndex = 1;
            this.m_ColorGroupBox.TabStop = false;
            this.m_ColorGroupBox.Text = "Farbe";
            // 
            // m_ColorButton
            // 
            this.m_ColorButton.Location = new System.Drawing.Point(156, 24);
            this.m_ColorButton.Name = "m_ColorButton";
            this.m_ColorButton.Size = new System.Drawing.Size(24, 23);
            this.m_ColorButton.TabIndex = 1;
            this.m_ColorButton.Text = "...";
            this.m_ColorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // m_ColorLabel
            // 
            this.m_ColorLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_ColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ColorLabel.ForeColor = System.Drawing.SystemColors.Control;
            this.m_ColorLabel.Location = new System.Drawing.Point(8, 16);
            this.m_ColorLabel.Name = "m_ColorLabel";
            this.m_ColorLabel.Size = new System.Drawing.Size(144, 36);
            this.m_ColorLabel.TabIndex = 0;
            // 
            // m_IndicatorGroupBox
            // 
            this.m_IndicatorGroupBox.Controls.Add(this.m_IndicatorComboBox);
            this.m_IndicatorGroupBox.Controls.Add(this.m_IndicatorPropertiesButton);
            this.m_IndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_IndicatorGroupBox.Location = new System.Drawing.Point(8, 0);
            this.m_IndicatorGroupBox.Name = "m_IndicatorGroupBox";
            this.m_IndicatorGroupBox.Size = new System.Drawing.Size(402, 48);
            this.m_IndicatorGroupBox.TabIndex = 0;
            this.m_IndicatorGroupBox.TabStop = false;
            this.m_IndicatorGroupBox.Text = "Indikator";
            // 
            // m_IndicatorComboBox
            // 
            this.m_IndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_IndicatorComboBox.Location = new System.Drawing.Point(8, 16);
            this.m_IndicatorComboBox.Name = "m_IndicatorComboBox";
            this.m_IndicatorComboBox.Size = new System.Drawing.Size(364, 21);
            this.m_IndicatorComboBox.Sorted = true;
            this.m_IndicatorComboBox.TabIndex = 1;
            this.m_IndicatorComboBox.SelectedIndexChanged += new System.EventHandler(this.IndicatorComboBox_SelectedIndexChanged);
            // 
            // m_IndicatorPropertiesButton
            // 
            this.m_IndicatorPropertiesButton.Location = new System.Drawing.Point(372, 16);
            this.m_IndicatorPropertiesButton.Name = "m_IndicatorPropertiesButton";
            this.m_IndicatorPropertiesButton.Size = new System.Drawing.Size(22, 21);
            this.m_IndicatorPropertiesButton.TabIndex = 0;
            this.m_IndicatorPropertiesButton.Text = "...";
            this.m_IndicatorPropertiesButton.Click += new System.EventHandler(this.IndicatorPropertiesButton_Click);
            // 
            // m_HorizLinesTabPage
            // 
            this.m_HorizLinesTabPage.Controls.Add(this.m_HLinesGroupBox);
            this.m_HorizLinesTabPage.Controls.Add(this.label3);
            this.m_HorizLinesTabPage.Controls.Add(this.m_HLineValueTextBox);
            this.m_HorizLinesTabPage.Controls.Add(this.m_HLineColorGroupBox);
            this.m_HorizLinesTabPage.Controls.Add(this.groupBox2);
            this.m_HorizLinesTabPage.Location = new System.Drawing.Point(4, 22);
            this.m_HorizLinesTabPage.Name = "m_HorizLinesTabPage";
            this.m_HorizLinesTabPage.Size = new System.Drawing.Size(418, 234);
            this.m_HorizLinesTabPage.TabIndex = 1;
            this.m_HorizLinesTabPage.Text = "Horizontale Linien";
            // 
            // m_HLinesGroupBox
            // 
            this.m_HLinesGroupBox.Controls.Add(this.m_HLineRemoveButton);
            this.m_HLinesGroupBox.Controls.Add(this.m_HLineAddButton);
            this.m_HLinesGroupBox.Controls.Add(this.m_HLinesListBox);
            this.m_HLinesGroupBox.Location = new System.Drawing.Point(8, 8);
            this.m_HLinesGroupBox.Name = "m_HLinesGroupBox";
            this.m_HLinesGroupBox.Size = new System.Drawing.Size(220, 220);
            this.m_HLinesGroupBox.TabIndex = 10;
            this.m_HLinesGroupBox.TabStop = false;
            this.m_HLinesGroupBox.Text = "Horizontale Linien";
            // 
            // m_HLineRemoveButton
            // 
            this.m_HLineRemoveButton.Location = new System.Drawing.Point(132, 64);
            this.m_HLineRemoveButton.Name = "m_HLineRemoveButton";
            this.m_HLineRemoveButton.Size = new System.Drawing.Size(80, 23);
            this.m_HLineRemoveButton.TabIndex = 12;
            this.m_HLineRemoveButton.Text = "Löschen";
            this.m_HLineRemoveButton.Click += new System.EventHandler(this.HLineRemoveButton_Click);
            // 
            // m_HLineAddButton
            // 
            this.m_HLineAddButton.Location = new System.Drawing.Point(132, 32);
            this.m_HLineAddButton.Name = "m_HLineAddButton";
            this.m_HLineAddButton.Size = new System.Drawing.Size(80, 23);
            this.m_HLineAddButton.TabIndex = 11;
            this.m_HLineAddButton.Text = "Hinzufügen";
            this.m_HLineAddButton.Click += new System.EventHandler(this.HLineAddButton_Click);
            // 
            // m_HLinesListBox
            // 
            this.m_HLinesListBox.Location = new System.Drawing.Point(8, 20);
            this.m_HLinesListBox.Name = "m_HLinesListBox";
            this.m_HLinesListBox.Size = new System.Drawing.Size(120, 186);
            this.m_HLinesListBox.TabIndex = 10;
            this.m_HLinesListBox.SelectedIndexChanged += new System.EventHandler(this.HLinesListBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(332, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Linie bei Wert";
            // 
            // m_HLineValueTextBox
            // 
            this.m_HLineValueTextBox.CausesValidation = false;
            this.m_HLineValueTextBox.Location = new System.Drawing.Point(240, 8);
            this.m_HLineValueTextBox.Name = "m_HLineValueTextBox";
            this.m_HLineValueTextBox.Size = new System.Drawing.Size(92, 20);
            this.m_HLineValueTextBox.TabIndex = 7;
            this.m_HLineValueTextBox.Text = "textBox1";
            // 
            // m_HLineColorGroupBox
            // 
            this.m_HLineColorGroupBox.Controls.Add(this.m_HLineColorButton);
            this.m_HLineColorGroupBox.Controls.Add(this.m_HLineColorLabel);
            this.m_HLineColorGroupBox.Location = new System.Drawing.Point(240, 160);
            this.m_HLineColorGroupBox.Name = "m_HLineColorGroupBox";
            this.m_HLineColorGroupBox.Size = new System.Drawing.Size(168, 68);
            this.m_HLineColorGroupBox.TabIndex = 6;
            this.m_HLineColorGroupBox.TabStop = false;
            this.m_HLineColorGroupBox.Text = "Farbe";
            // 
            // m_HLineColorButton
            // 
            this.m_HLineColorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_HLineColorButton.Location = new System.Drawing.Point(136, 32);
            this.m_HLineColorButton.Name = "m_HLineColorButton";
            this.m_HLineColorButton.Size = new System.Drawing.Size(24, 23);
            this.m_HLineColorButton.TabIndex = 1;
            this.m_HLineColorButton.Text = "...";
            this.m_HLineColorButton.Click += new System.EventHandler(this.HLineColorButton_Click);
            // 
            // m_HLineColorLabel
            // 
            this.m_HLineColorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.m_HLineColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_HLineColorLabel.Location = new System.Drawing.Point(8, 16);
            this.m_HLineColorLabel.Name = "m_HLineColorLabel";
            this.m_HLineColorLabel.Size = new System.Drawing.Size(124, 44);
            this.m_HLineColorLabel.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_HLineDashDotDotRadioButton);
            this.groupBox2.Controls.Add(this.m_HLineDashDotRadioButton);
            this.groupBox2.Controls.Add(this.m_HLineDotRadioButton);
            this.groupBox2.Controls.Add(this.m_HLineDashRadioButton);
            this.groupBox2.Controls.Add(this.m_HLineSolidRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(240, 36);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(168, 124);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Linientyp";
            // 
            // m_HLineDashDotDotRadioButton
            // 
            this.m_HLineDashDotDotRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_HLineDashDotDotRadioButton.Image")));
            this.m_HLineDashDotDotRadioButton.Location = new System.Drawing.Point(8, 96);
            this.m_HLineDashDotDotRadioButton.Name = "m_HLineDashDotDotRadioButton";
            this.m_HLineDashDotDotRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_HLineDashDotDotRadioButton.TabIndex = 4;
            // 
            // m_HLineDashDotRadioButton
            // 
            this.m_HLineDashDotRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_HLineDashDotRadioButton.Image")));
            this.m_HLineDashDotRadioButton.Location = new System.Drawing.Point(8, 76);
            this.m_HLineDashDotRadioButton.Name = "m_HLineDashDotRadioButton";
            this.m_HLineDashDotRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_HLineDashDotRadioButton.TabIndex = 3;
            // 
            // m_HLineDotRadioButton
            // 
            this.m_HLineDotRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_HLineDotRadioButton.Image")));
            this.m_HLineDotRadioButton.Location = new System.Drawing.Point(8, 56);
            this.m_HLineDotRadioButton.Name = "m_HLineDotRadioButton";
            this.m_HLineDotRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_HLineDotRadioButton.TabIndex = 2;
            // 
            // m_HLineDashRadioButton
            // 
            this.m_HLineDashRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_HLineDashRadioButton.Image")));
            this.m_HLineDashRadioButton.Location = new System.Drawing.Point(8, 36);
            this.m_HLineDashRadioButton.Name = "m_HLineDashRadioButton";
            this.m_HLineDashRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_HLineDashRadioButton.TabIndex = 1;
            // 
            // m_HLineSolidRadioButton
            // 
            this.m_HLineSolidRadioButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("m_HLineSolidRadioButton.Image")));
            this.m_HLineSolidRadioButton.Location = new System.Drawing.Point(8, 16);
            this.m_HLineSolidRadioButton.Name = "m_HLineSolidRadioButton";
            this.m_HLineSolidRadioButton.Size = new System.Drawing.Size(76, 20);
            this.m_HLineSolidRadioButton.TabIndex = 0;
            // 
            // m_AbortButton
            // 
            this.m_AbortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.m_AbortButton.Location = new System.Drawing.Point(346, 293);
            this.m_AbortButton.Name = "m_AbortButton";
            this.m_AbortButton.Size = new System.Drawing.Size(75, 23);
            this.m_AbortButton.TabIndex = 1;
            this.m_AbortButton.Text = "Abbrechen";
            this.m_AbortButton.Click += new System.EventHandler(this.m_AbortButton_Click);
            // 
            // m_OK_Button
            // 
            this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // no DialogResult: under Mono it closes a dialog before OK_Button_Click can refuse the input
            this.m_OK_Button.Location = new System.Drawing.Point(266, 293);
            this.m_OK_Button.Name = "m_OK_Button";
            this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
            this.m_OK_Button.TabIndex = 2;
            this.m_OK_Button.Text = "OK";
            this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // m_ShowNameCheckBox
            // 
            this.m_ShowNameCheckBox.AutoSize = true;
            this.m_ShowNameCheckBox.Location = new System.Drawing.Point(16, 239);
            this.m_ShowNameCheckBox.Name = "m_ShowNameCheckBox";
            this.m_ShowNameCheckBox.Size = new System.Drawing.Size(100, 17);
            this.m_ShowNameCheckBox.TabIndex = 5;
            this.m_ShowNameCheckBox.Text = "Name anzeigen";
            this.m_ShowNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // C_ChartAdjustmentsIndicatorPropertiesForm
            // 
            this.AcceptButton = this.m_OK_Button;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_AbortButton;
            this.ClientSize = new System.Drawing.Size(426, 322);
            this.Controls.Add(this.m_OK_Button);
            this.Controls.Add(this.m_AbortButton);
            this.Controls.Add(this.m_TabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C_ChartAdjustmentsIndicatorPropertiesForm";
            this.ShowInTaskbar = false;
            this.Text = "Chart Indikator Eigenschaften";
            this.m_TabControl.ResumeLayout(false);
            this.m_IndicatorTabPage.ResumeLayout(false);
            this.m_IndicatorTabPage.PerformLayout();
            this.m_LineTypeGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_DiameterNumericUpDown)).EndInit();
            this.m_DaysShiftGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_PeriodsShiftNumericUpDown)).EndInit();
            this.m_ScaleGroupBox.ResumeLayout(false);
            this.m_ScaleGroupBox.PerformLayout();
            this.m_ColorGroupBox.ResumeLayout(false);
            this.m_IndicatorGroupBox.ResumeLayout(false);
            this.m_HorizLinesTabPage.ResumeLayout(false);
            this.m_HorizLinesTabPage.PerformLayout();
            this.m_HLinesGroupBox.ResumeLayout(false);
            this.m_HLineColorGroupBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		
		/// <summary>
		/// The new colour only reaches the label here; it goes into a line when the fields are
		/// flushed or a line is added.
		/// </summary>
		void HLineColorButton_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_HLineColorLabel.BackColor;
			
			if( m_ColorDialog.ShowDialog() == DialogResult.OK )
			{
				m_HLineColorLabel.BackColor = m_ColorDialog.Color;
			}
		}
		
		void HLineAddButton_Click(object sender, System.EventArgs e)
		{
			double l_hLineValue = GetHLineValue();
			
			if( Double.IsNaN(l_hLineValue) )
			{
				Interaction.Beep();
				m_HLineValueTextBox.Focus();
				return;
			}

			// The line is built from the current fields. Setting SelectedItem below raises
			// HLinesListBox_SelectedIndexChanged, which flushes the same values back into this
			// line.
			mp_SeclectedChartHorizontalLine = new C_ChartHorizontalLine(GetHLineDashStyle(), m_HLineColorLabel.BackColor, l_hLineValue);
			
			mp_SeclectedChartHorizontalLine.SetPenStyle(GetHLineDashStyle());

			mp_SeclectedChartHorizontalLine.SetColor(m_HLineColorLabel.BackColor);
			
			m_HLinesListBox.Items.Add(mp_SeclectedChartHorizontalLine);

			m_HLinesListBox.SelectedItem = mp_SeclectedChartHorizontalLine;
			
			// The list box and the clone's list are filled in the same order, which
			// HLineRemoveButton_Click depends on.
			m_Clone.GetHorizontalLines().Add(mp_SeclectedChartHorizontalLine);

			// A count of one means the list was empty and Remove was disabled.
			if( m_HLinesListBox.Items.Count == 1 )
			{
				m_HLineRemoveButton.Enabled = true;
			}
		}
		
		void HLineRemoveButton_Click(object sender, System.EventArgs e)
		{
			// An index found in the clone's list also addresses the list box, because both are
			// kept in the same order.
			int l_iIndex = m_Clone.GetHorizontalLines().IndexOf(mp_SeclectedChartHorizontalLine);

			if( l_iIndex < 0 )
			{
				return;
			}

			m_HLinesListBox.Items.RemoveAt(l_iIndex);
			
			m_Clone.GetHorizontalLines().RemoveAt(l_iIndex);

			// Cleared before a new selection is made, so the selection handler does not flush the
			// fields into the removed line.
			mp_SeclectedChartHorizontalLine = null;
			
			if( m_HLinesListBox.Items.Count > 0 )
			{
				// The previous entry is selected next, or the new first one when the first was
				// removed: removing index 2 of 3 selects 1, and removing index 0 selects 0.
				if( l_iIndex > 0 )
				{
					l_iIndex--;
				}
				
				m_HLinesListBox.SelectedIndex = l_iIndex;
			}
			else
			{
				m_HLineRemoveButton.Enabled = false;
			}
		}
		
		void ColorButton_Click(object sender, System.EventArgs e)
		{
			m_ColorDialog.Color = m_ColorLabel.BackColor;
			
			if( m_ColorDialog.ShowDialog() == DialogResult.OK )
			{
				// The clone is updated at once, and TransferDataToClone copies the same colour
				// again from the label.
				m_Clone.Color = m_ColorDialog.Color;
				
				m_ColorLabel.BackColor = m_ColorDialog.Color;
			}
		}
		
		void IndicatorPropertiesButton_Click(object sender, System.EventArgs e)
		{
			// Only a C_Indicator entry opens the dialog; other entries are ignored.
			C_Indicator l_selectedIndicator = m_IndicatorComboBox.SelectedItem as C_Indicator;
			
			if( l_selectedIndicator != null )
			{
				C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_selectedIndicator);
			}
		}
		
		void OK_Button_Click(object sender, System.EventArgs e)
		{
			// An invalid horizontal-line value keeps the dialog open so it can be corrected.
			if (!TransferDataToClone())
			{
				return;
			}
			
			// Both objects are serialised so that changes can be found by comparing buffers
			// instead of individual properties.
			C_MemorySerialisator l_cloneMemSer = new C_MemorySerialisator();
			
			m_Clone.DataToBuffer(l_cloneMemSer);
			
			C_MemorySerialisator l_thisMemSer = new C_MemorySerialisator();

			mr_ChartAdjustmentsIndicator.DataToBuffer(l_thisMemSer);

			if( me_EditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem )
			{
				// In create mode the clone leaves this form for the parent's list; nulling it
				// stops Dispose from unregistering and disposing it.
				m_Clone.GetIndicator().UnRegisterForUpdate(this);
				
				mp_Parent.GetTradingSystemItemList().Append(m_Clone, 1);
				
				m_Clone = null;
			}
			else
			if (!l_cloneMemSer.Equals(l_thisMemSer))
			{
				// The original reloads the clone's buffer and notifies its editors with this form
				// as sender. When nothing changed, the form just closes without a notification.
				mr_ChartAdjustmentsIndicator.DataFromBuffer(l_cloneMemSer.Reader);

				mr_ChartAdjustmentsIndicator.SendTradingSystemItemChanged(this);
			}
			
			this.Close();
		}
		
		void HLinesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pending edits go into the previously selected line before the new selection loads
			// its values.
			DataToSeclectedChartHorizontalLine();

			if( m_HLinesListBox.SelectedItem != null )
			{
				SelectHorizontalLine((C_ChartHorizontalLine) m_HLinesListBox.SelectedItem);
				
				m_HLineRemoveButton.Enabled = true;
			}
			else
			{
				m_HLineRemoveButton.Enabled = false;
			}
		}
		
		void IndicatorComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skips the re-selections made by TradingSystemItemChanged and DragItemReplaced.
			if( mb_SelfSelect) return;
			
			if( m_IndicatorComboBox.SelectedItem is C_Interpreter_Indicator )
			{
				C_Interpreter_Indicator	l_selectedIndicator = (C_Interpreter_Indicator) m_IndicatorComboBox.SelectedItem;
				
				// Choosing an interpreter entry creates a new indicator from it, which replaces
				// the clone's indicator and takes the entry's place in the combo box.
				C_Indicator	l_newIndicator = C_IndicatorFactory.GetFactory().GetNew(l_selectedIndicator) as C_Indicator;

				if( l_newIndicator != null )
				{
					m_Clone.SetIndicator(l_newIndicator, this);
					
					m_IndicatorComboBox.Items[m_IndicatorComboBox.SelectedIndex] = m_Clone.GetIndicator();
						
					l_newIndicator.RegisterForUpdate(this);

					C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(l_newIndicator);
				}
				else
				{
					// If the factory returns nothing, the selection goes back to the clone's
					// current indicator; that assignment raises this handler again.
					int l_iIndex = m_IndicatorComboBox.Items.IndexOf(m_Clone.GetIndicator());
					
					m_IndicatorComboBox.SelectedIndex = l_iIndex;
				}
			}
		}

		#region I_TradingSystemItemEditor implementieren
		
		public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
		{
			// Ignores notifications this form sent itself.
			if( ReferenceEquals(this, pSender_) )
			{
				return;
			}
			
			// The selected entry is replaced by the changed item. The guard stops this from
			// counting as a user choice, and because the combo is sorted, the index from Add is
			// used.
			mb_SelfSelect = true;
			
			int l_iIndex = m_IndicatorComboBox.SelectedIndex;
			
			m_IndicatorComboBox.Items.RemoveAt(l_iIndex);
			
			l_iIndex = m_IndicatorComboBox.Items.Add(rTradingSystemItem_);

			m_IndicatorComboBox.SelectedIndex = l_iIndex;
			
			mb_SelfSelect = false;
		}

		public void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_)
		{
			// Stops notifications from an item that no longer exists.
			rTradingSystemItem_.UnRegisterForUpdate(this);
		}

        public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
        {
        }

        public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
        {
            // Acts only when the clone already holds the new item: registration moves from the old
            // item to it, and the combo entry is refreshed without triggering replacement.
            if (ReferenceEquals(m_Clone.GetIndicator(), rNewItem_))
            {
                // alle item editoren werden auf neue damit geändert
                rOldItem_.UnRegisterForUpdate(this);
                
                m_Clone.GetIndicator().RegisterForUpdate(this);

                mb_SelfSelect = true;

                int l_iIndex = m_IndicatorComboBox.SelectedIndex;

                m_IndicatorComboBox.Items.RemoveAt(l_iIndex);

                l_iIndex = m_IndicatorComboBox.Items.Add(m_Clone.GetIndicator());

                m_IndicatorComboBox.SelectedIndex = l_iIndex;

                mb_SelfSelect = false;
            }
        }

        public bool RegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
		{
			// The form itself accepts no registrations and reports that by returning false.
			return false;
		}
		
		public void UnRegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
		{
		}
		
		#endregion
		
		
		/// <summary>
		/// Closes without transferring anything; the edited clone is discarded when PropertiesDlg
		/// disposes the form.
		/// </summary>
		void m_AbortButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
