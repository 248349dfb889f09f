/*
 * Builds and runs the main MDI window of a German-language trading-system application: Main sets
 * the UI culture, runs the form, and saves window positions once it has closed. The form hosts
 * layout, trading-system and chart child windows, and routes its menu and toolbar commands through
 * C_ToolStripMenuItemWithButton wrappers that receive a delegate through the Enable methods. An
 * idle handler raises activation changes on MDI children so those delegates follow the active
 * window. Closing goes through WndProc, which asks once about changed children and exposes the
 * answer through IsClosing, DoNotSave and SaveWithoutAsk while base processing closes them.
 * FormClosing then stores the restored window bounds, which Load checks and clamps to the screen
 * on the next start.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Privibex.Resources;
using Privibex.Controls;

namespace Privibex;

/// <summary>
/// The constructor stores each instance in the static m_MainForm, which the static
/// CloseWindowsWhoNeedSecurities relies on to reach the MDI children.
/// </summary>
internal class C_MainForm : Form
{
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The indicator factory and the components container are released only on explicit
        // disposal; when disposing is false the method goes straight to base.
        if (disposing)
        {
            // Close factory
            C_IndicatorFactory.CloseFactory();

            // Checked for null because InitializeComponent in this class never assigns components.
            if (components != null)
                components.Dispose();
        }
        // Base disposal runs in both cases, so the form's own handle and child controls are always
        // released.
        base.Dispose(disposing);
    }



    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_MainForm));
        this.m_MainMenuStrip = new System.Windows.Forms.MenuStrip();
        this.m_FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileOpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileCloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileSaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileCloneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_Separator1ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
        this.m_FilePageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FilePrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FilePrintPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_Separator2ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
        this.m_FileRecentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileRecentTradingSystemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileRecentGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_FileExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditDeleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditSelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_EditPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.m_EditNewItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ViewSecuritiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ViewGlobalCustomItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ViewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ViewTestViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ExtrasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ExtrasPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ExtrasQuotesSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_TradingSystemStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_TradingSystemStartTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_TradingSystemAbortTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_TradingSystemResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_TradingSystemChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_TradingSystemTradingSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_WindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_WindowCascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_WindowTileHorzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_WindowTileVertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_WindowArrangeIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_WindowTileChartsHorzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_HelpHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_HelpIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
        this.m_AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
        this.m_FileNewToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_FileOpenToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_FileSaveToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_FilePrintToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.m_EditDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_EditCutToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_EditCopyToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_EditPasteToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.m_TradingSystemStartTestToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_TradingSystemAbortTestToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_TradingSystemTradingSystemToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_TradingSystemResultsToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_TradingSystemChartToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.m_PrintPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
        this.m_PageSetupDialog = new System.Windows.Forms.PageSetupDialog();
        this.m_PrintDialog = new System.Windows.Forms.PrintDialog();
        this.m_MainMenuStrip.SuspendLayout();
        this.m_ToolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_MainMenuStrip
        // 
        this.m_MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_FileToolStripMenuItem,
        this.m_EditToolStripMenuItem,
        this.m_ViewToolStripMenuItem,
        this.m_ExtrasToolStripMenuItem,
        this.m_TradingSystemStripMenuItem,
        this.m_WindowToolStripMenuItem,
        this.m_HelpToolStripMenuItem});
        this.m_MainMenuStrip.Location = new System.Drawing.Point(0, 0);
        this.m_MainMenuStrip.MdiWindowListItem = this.m_WindowToolStripMenuItem;
        this.m_MainMenuStrip.Name = "m_MainMenuStrip";
        this.m_MainMenuStrip.Size = new System.Drawing.Size(694, 24);
        this.m_MainMenuStrip.TabIndex = 0;
        this.m_MainMenuStrip.Text = "menuStrip1";
        // 
        // m_FileToolStripMenuItem
        // 
        this.m_FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_FileOpenToolStripMenuItem,
        this.m_FileCloseToolStripMenuItem,
        this.m_FileSaveToolStripMenuItem,
        this.m_FileSaveAsToolStripMenuItem,
        this.m_FileCloneToolStripMenuItem,
        this.m_FileNewToolStripMenuItem,
        this.m_Separator1ToolStripMenuItem,
        this.m_FilePageSetupToolStripMenuItem,
        this.m_FilePrintToolStripMenuItem,
        this.m_FilePrintPreviewToolStripMenuItem,
        this.m_Separator2ToolStripMenuItem,
        this.m_FileRecentToolStripMenuItem,
        this.m_FileExitToolStripMenuItem});
        this.m_FileToolStripMenuItem.Name = "m_FileToolStripMenuItem";
        this.m_FileToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
        this.m_FileToolStripMenuItem.Text = "Datei";
        // 
        // m_FileOpenToolStripMenuItem
        // 
        this.m_FileOpenToolStripMenuItem.Image = global::Privibex.Eusdoni.FileOpen;
        this.m_FileOpenToolStripMenuItem.Name = "m_FileOpenToolStripMenuItem";
        this.m_FileOpenToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileOpenToolStripMenuItem.Text = "Öffnen";
        this.m_FileOpenToolStripMenuItem.Click += new System.EventHandler(this.FileOpenMenuItem_Click);
        // 
        // m_FileCloseToolStripMenuItem
        // 
        this.m_FileCloseToolStripMenuItem.Name = "m_FileCloseToolStripMenuItem";
        this.m_FileCloseToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileCloseToolStripMenuItem.Text = "Schließen";
        // 
        // m_FileSaveToolStripMenuItem
        // 
        this.m_FileSaveToolStripMenuItem.Image = global::Privibex.Eusdoni.EditSave;
        this.m_FileSaveToolStripMenuItem.Name = "m_FileSaveToolStripMenuItem";
        this.m_FileSaveToolStripMenuItem.ShortcutKeys = ((Keys)(((Keys.Control | Keys.S))));
        this.m_FileSaveToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileSaveToolStripMenuItem.Text = "Speichern";
        // 
        // m_FileSaveAsToolStripMenuItem
        // 
        this.m_FileSaveAsToolStripMenuItem.Name = "m_FileSaveAsToolStripMenuItem";
        this.m_FileSaveAsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileSaveAsToolStripMenuItem.Text = "Speichern unter";
        // 
        // m_FileCloneToolStripMenuItem
        // 
        this.m_FileCloneToolStripMenuItem.Name = "m_FileCloneToolStripMenuItem";
        this.m_FileCloneToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileCloneToolStripMenuItem.Text = "Duplizieren";
        // 
        // m_FileNewToolStripMenuItem
        // 
        this.m_FileNewToolStripMenuItem.Image = global::Privibex.Eusdoni.FileNew;
        this.m_FileNewToolStripMenuItem.Name = "m_FileNewToolStripMenuItem";
        this.m_FileNewToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileNewToolStripMenuItem.Text = "Neu";
        this.m_FileNewToolStripMenuItem.Click += new System.EventHandler(this.FileNewMenuItem_Click);
        // 
        // m_Separator1ToolStripMenuItem
        // 
        this.m_Separator1ToolStripMenuItem.Name = "m_Separator1ToolStripMenuItem";
        this.m_Separator1ToolStripMenuItem.Size = new System.Drawing.Size(171, 6);
        // 
        // m_FilePageSetupToolStripMenuItem
        // 
        this.m_FilePageSetupToolStripMenuItem.Image = global::Privibex.Eusdoni.PageSetup;
        this.m_FilePageSetupToolStripMenuItem.Name = "m_FilePageSetupToolStripMenuItem";
        this.m_FilePageSetupToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FilePageSetupToolStripMenuItem.Text = "Seite einrichten ...";
        // 
        // m_FilePrintToolStripMenuItem
        // 
        this.m_FilePrintToolStripMenuItem.Image = global::Privibex.Eusdoni.EditPrint;
        this.m_FilePrintToolStripMenuItem.Name = "m_FilePrintToolStripMenuItem";
        this.m_FilePrintToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FilePrintToolStripMenuItem.Text = "Drucken ...";
        // 
        // m_FilePrintPreviewToolStripMenuItem
        // 
        this.m_FilePrintPreviewToolStripMenuItem.Name = "m_FilePrintPreviewToolStripMenuItem";
        this.m_FilePrintPreviewToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FilePrintPreviewToolStripMenuItem.Text = "Druckvorschau ...";
        // 
        // m_Separator2ToolStripMenuItem
        // 
        this.m_Separator2ToolStripMenuItem.Name = "m_Separator2ToolStripMenuItem";
        this.m_Separator2ToolStripMenuItem.Size = new System.Drawing.Size(171, 6);
        // 
        // m_FileRecentToolStripMenuItem
        // 
        this.m_FileRecentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_FileRecentTradingSystemsToolStripMenuItem,
        this.m_FileRecentGroupsToolStripMenuItem});
        this.m_FileRecentToolStripMenuItem.Name = "m_FileRecentToolStripMenuItem";
        this.m_FileRecentToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileRecentToolStripMenuItem.Text = "Letzte Dateien";
        this.m_FileRecentToolStripMenuItem.DropDownOpening += new System.EventHandler(this.On_RecentFilesMenuItemDropDownOpening);
        // 
        // m_FileRecentTradingSystemsToolStripMenuItem
        // 
        this.m_FileRecentTradingSystemsToolStripMenuItem.Name = "m_FileRecentTradingSystemsToolStripMenuItem";
        this.m_FileRecentTradingSystemsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
        this.m_FileRecentTradingSystemsToolStripMenuItem.Text = "Handelssysteme";
        // 
        // m_FileRecentGroupsToolStripMenuItem
        // 
        this.m_FileRecentGroupsToolStripMenuItem.Name = "m_FileRecentGroupsToolStripMenuItem";
        this.m_FileRecentGroupsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
        this.m_FileRecentGroupsToolStripMenuItem.Text = "Gruppen";
        // 
        // m_FileExitToolStripMenuItem
        // 
        this.m_FileExitToolStripMenuItem.Name = "m_FileExitToolStripMenuItem";
        this.m_FileExitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
        this.m_FileExitToolStripMenuItem.Text = "Beenden";
        this.m_FileExitToolStripMenuItem.Click += new System.EventHandler(this.FileExitMenuItem_Click);
        // 
        // m_EditToolStripMenuItem
        // 
        this.m_EditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_EditDeleteToolStripMenuItem,
        this.m_EditDeleteAllToolStripMenuItem,
        this.m_EditCutToolStripMenuItem,
        this.m_EditCopyToolStripMenuItem,
        this.m_EditPasteToolStripMenuItem,
        this.m_EditSelectAllToolStripMenuItem,
        this.m_EditPropertiesToolStripMenuItem,
        this.toolStripSeparator1,
        this.m_EditNewItemToolStripMenuItem});
        this.m_EditToolStripMenuItem.Name = "m_EditToolStripMenuItem";
        this.m_EditToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
        this.m_EditToolStripMenuItem.Text = "Bearbeiten";
        // 
        // m_EditDeleteToolStripMenuItem
        // 
        this.m_EditDeleteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
        this.m_EditDeleteToolStripMenuItem.Name = "m_EditDeleteToolStripMenuItem";
        this.m_EditDeleteToolStripMenuItem.ShortcutKeys = ((Keys)(Keys.Delete));
        this.m_EditDeleteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditDeleteToolStripMenuItem.Text = "Löschen";
        // 
        // m_EditDeleteAllToolStripMenuItem
        // 
        this.m_EditDeleteAllToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDeleteAll;
        this.m_EditDeleteAllToolStripMenuItem.Name = "m_EditDeleteAllToolStripMenuItem";
        this.m_EditDeleteAllToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditDeleteAllToolStripMenuItem.Text = "Alles löschen";
        // 
        // m_EditCutToolStripMenuItem
        // 
        this.m_EditCutToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCut;
        this.m_EditCutToolStripMenuItem.Name = "m_EditCutToolStripMenuItem";
        this.m_EditCutToolStripMenuItem.ShortcutKeys = ((Keys)(((Keys.Control | Keys.X))));
        this.m_EditCutToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditCutToolStripMenuItem.Text = "Ausschneiden";
        // 
        // m_EditCopyToolStripMenuItem
        // 
        this.m_EditCopyToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
        this.m_EditCopyToolStripMenuItem.Name = "m_EditCopyToolStripMenuItem";
        this.m_EditCopyToolStripMenuItem.ShortcutKeys = ((Keys)(((Keys.Control | Keys.C))));
        this.m_EditCopyToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditCopyToolStripMenuItem.Text = "Kopieren";
        // 
        // m_EditPasteToolStripMenuItem
        // 
        this.m_EditPasteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditPaste;
        this.m_EditPasteToolStripMenuItem.Name = "m_EditPasteToolStripMenuItem";
        this.m_EditPasteToolStripMenuItem.ShortcutKeys = ((Keys)(((Keys.Control | Keys.V))));
        this.m_EditPasteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditPasteToolStripMenuItem.Text = "Einfügen";
        // 
        // m_EditSelectAllToolStripMenuItem
        // 
        this.m_EditSelectAllToolStripMenuItem.Name = "m_EditSelectAllToolStripMenuItem";
        this.m_EditSelectAllToolStripMenuItem.ShortcutKeys = ((Keys)(((Keys.Control | Keys.A))));
        this.m_EditSelectAllToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditSelectAllToolStripMenuItem.Text = "Alles selektieren";
        // 
        // m_EditPropertiesToolStripMenuItem
        // 
        this.m_EditPropertiesToolStripMenuItem.Image = global::Privibex.Eusdoni.Properties;
        this.m_EditPropertiesToolStripMenuItem.Name = "m_EditPropertiesToolStripMenuItem";
        this.m_EditPropertiesToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditPropertiesToolStripMenuItem.Text = "Eigenschaften";
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(198, 6);
        // 
        // m_EditNewItemToolStripMenuItem
        // 
        this.m_EditNewItemToolStripMenuItem.Enabled = false;
        this.m_EditNewItemToolStripMenuItem.Image = global::Privibex.Eusdoni.FileNew;
        this.m_EditNewItemToolStripMenuItem.Name = "m_EditNewItemToolStripMenuItem";
        this.m_EditNewItemToolStripMenuItem.ShortcutKeys = ((Keys)(Keys.Insert));
        this.m_EditNewItemToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
        this.m_EditNewItemToolStripMenuItem.Text = "Neues Element";
        // 
        // m_ViewToolStripMenuItem
        // 
        this.m_ViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_ViewSecuritiesToolStripMenuItem,
        this.m_ViewGlobalCustomItemsToolStripMenuItem,
        this.m_ViewLogToolStripMenuItem,
        this.m_ViewTestViewToolStripMenuItem});
        this.m_ViewToolStripMenuItem.Name = "m_ViewToolStripMenuItem";
        this.m_ViewToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
        this.m_ViewToolStripMenuItem.Text = "Ansicht";
        // 
        // m_ViewSecuritiesToolStripMenuItem
        // 
        this.m_ViewSecuritiesToolStripMenuItem.Image = global::Privibex.Eusdoni.ViewSecurities;
        this.m_ViewSecuritiesToolStripMenuItem.Name = "m_ViewSecuritiesToolStripMenuItem";
        this.m_ViewSecuritiesToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
        this.m_ViewSecuritiesToolStripMenuItem.Text = "Wertpapiere";
        this.m_ViewSecuritiesToolStripMenuItem.Click += new System.EventHandler(this.ViewSecuritiesMenuItem_Click);
        // 
        // m_ViewGlobalCustomItemsToolStripMenuItem
        // 
        this.m_ViewGlobalCustomItemsToolStripMenuItem.Image = global::Privibex.Eusdoni.ViewGlobalItems;
        this.m_ViewGlobalCustomItemsToolStripMenuItem.Name = "m_ViewGlobalCustomItemsToolStripMenuItem";
        this.m_ViewGlobalCustomItemsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
        this.m_ViewGlobalCustomItemsToolStripMenuItem.Text = "Globale Indikatoren, ...";
        this.m_ViewGlobalCustomItemsToolStripMenuItem.Click += new System.EventHandler(this.ViewGlobalCustomItemsMenuItem_Click);
        // 
        // m_ViewLogToolStripMenuItem
        // 
        this.m_ViewLogToolStripMenuItem.Name = "m_ViewLogToolStripMenuItem";
        this.m_ViewLogToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
        this.m_ViewLogToolStripMenuItem.Text = "Log";
        this.m_ViewLogToolStripMenuItem.Click += new System.EventHandler(this.ViewLogMenuItem_Click);
        // 
        // m_ViewTestViewToolStripMenuItem
        // 
        this.m_ViewTestViewToolStripMenuItem.Name = "m_ViewTestViewToolStripMenuItem";
        this.m_ViewTestViewToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
        this.m_ViewTestViewToolStripMenuItem.Text = "Test View";
        this.m_ViewTestViewToolStripMenuItem.Click += new System.EventHandler(this.m_TestViewMenuItem_Click);
        // 
        // m_ExtrasToolStripMenuItem
        // 
        this.m_ExtrasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_ExtrasPropertiesToolStripMenuItem,
        this.m_ExtrasQuotesSourceToolStripMenuItem});
        this.m_ExtrasToolStripMenuItem.Name = "m_ExtrasToolStripMenuItem";
        this.m_ExtrasToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
        this.m_ExtrasToolStripMenuItem.Text = "Extras";
        // 
        // m_ExtrasPropertiesToolStripMenuItem
        // 
        this.m_ExtrasPropertiesToolStripMenuItem.Name = "m_ExtrasPropertiesToolStripMenuItem";
        this.m_ExtrasPropertiesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
        this.m_ExtrasPropertiesToolStripMenuItem.Text = "Einstellungen";
        this.m_ExtrasPropertiesToolStripMenuItem.Click += new System.EventHandler(this.m_PropertiesMenuItem_Click);
        // 
        // m_ExtrasQuotesSourceToolStripMenuItem
        // 
        this.m_ExtrasQuotesSourceToolStripMenuItem.Name = "m_ExtrasQuotesSourceToolStripMenuItem";
        this.m_ExtrasQuotesSourceToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
        this.m_ExtrasQuotesSourceToolStripMenuItem.Text = "Kursdatenquelle";
        this.m_ExtrasQuotesSourceToolStripMenuItem.Click += new System.EventHandler(this.m_QuotesSourceMenuItem_Click);
        // 
        // m_TradingSystemStripMenuItem
        // 
        this.m_TradingSystemStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_TradingSystemStartTestToolStripMenuItem,
        this.m_TradingSystemAbortTestToolStripMenuItem,
        this.m_TradingSystemResultsToolStripMenuItem,
        this.m_TradingSystemChartToolStripMenuItem,
        this.m_TradingSystemTradingSystemToolStripMenuItem});
        this.m_TradingSystemStripMenuItem.Name = "m_TradingSystemStripMenuItem";
        this.m_TradingSystemStripMenuItem.Size = new System.Drawing.Size(91, 20);
        this.m_TradingSystemStripMenuItem.Text = "Handelssystem";
        // 
        // m_TradingSystemStartTestToolStripMenuItem
        // 
        this.m_TradingSystemStartTestToolStripMenuItem.Image = global::Privibex.Eusdoni.StartTest;
        this.m_TradingSystemStartTestToolStripMenuItem.Name = "m_TradingSystemStartTestToolStripMenuItem";
        this.m_TradingSystemStartTestToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
        this.m_TradingSystemStartTestToolStripMenuItem.Text = "Testen";
        // 
        // m_TradingSystemAbortTestToolStripMenuItem
        // 
        this.m_TradingSystemAbortTestToolStripMenuItem.Image = global::Privibex.Eusdoni.AbortTest;
        this.m_TradingSystemAbortTestToolStripMenuItem.Name = "m_TradingSystemAbortTestToolStripMenuItem";
        this.m_TradingSystemAbortTestToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
        this.m_TradingSystemAbortTestToolStripMenuItem.Text = "Test/Berechnung abbrechen";
        // 
        // m_TradingSystemResultsToolStripMenuItem
        // 
        this.m_TradingSystemResultsToolStripMenuItem.Image = global::Privibex.Eusdoni.TestResuts;
        this.m_TradingSystemResultsToolStripMenuItem.Name = "m_TradingSystemResultsToolStripMenuItem";
        this.m_TradingSystemResultsToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
        this.m_TradingSystemResultsToolStripMenuItem.Text = "Ergebnisse";
        // 
        // m_TradingSystemChartToolStripMenuItem
        // 
        this.m_TradingSystemChartToolStripMenuItem.Image = global::Privibex.Eusdoni.Chart;
        this.m_TradingSystemChartToolStripMenuItem.Name = "m_TradingSystemChartToolStripMenuItem";
        this.m_TradingSystemChartToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
        this.m_TradingSystemChartToolStripMenuItem.Text = "Chart";
        // 
        // m_TradingSystemTradingSystemToolStripMenuItem
        // 
        this.m_TradingSystemTradingSystemToolStripMenuItem.Image = global::Privibex.Eusdoni.TradingSystem;
        this.m_TradingSystemTradingSystemToolStripMenuItem.Name = "m_TradingSystemTradingSystemToolStripMenuItem";
        this.m_TradingSystemTradingSystemToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
        this.m_TradingSystemTradingSystemToolStripMenuItem.Text = "Handelssystem";
        // 
        // m_WindowToolStripMenuItem
        // 
        this.m_WindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_WindowCascadeToolStripMenuItem,
        this.m_WindowTileHorzToolStripMenuItem,
        this.m_WindowTileVertToolStripMenuItem,
        this.m_WindowArrangeIconsToolStripMenuItem,
        this.m_WindowTileChartsHorzToolStripMenuItem});
        this.m_WindowToolStripMenuItem.Name = "m_WindowToolStripMenuItem";
        this.m_WindowToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
        this.m_WindowToolStripMenuItem.Text = "Fenster";
        this.m_WindowToolStripMenuItem.DropDownOpening += new System.EventHandler(this.m_WindowMenuItem_Popup);
        // 
        // m_WindowCascadeToolStripMenuItem
        // 
        this.m_WindowCascadeToolStripMenuItem.Image = global::Privibex.Eusdoni.TileWindowsOverlapping;
        this.m_WindowCascadeToolStripMenuItem.Name = "m_WindowCascadeToolStripMenuItem";
        this.m_WindowCascadeToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
        this.m_WindowCascadeToolStripMenuItem.Text = "Überlappend";
        this.m_WindowCascadeToolStripMenuItem.Click += new System.EventHandler(this.m_CascadeMenuItem_Click);
        // 
        // m_WindowTileHorzToolStripMenuItem
        // 
        this.m_WindowTileHorzToolStripMenuItem.Image = global::Privibex.Eusdoni.TileWindowsHorizontally;
        this.m_WindowTileHorzToolStripMenuItem.Name = "m_WindowTileHorzToolStripMenuItem";
        this.m_WindowTileHorzToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
        this.m_WindowTileHorzToolStripMenuItem.Text = "Übereinander";
        this.m_WindowTileHorzToolStripMenuItem.Click += new System.EventHandler(this.m_TileHorzMenuItem_Click);
        // 
        // m_WindowTileVertToolStripMenuItem
        // 
        this.m_WindowTileVertToolStripMenuItem.Image = global::Privibex.Eusdoni.TileWindowsVertically;
        this.m_WindowTileVertToolStripMenuItem.Name = "m_WindowTileVertToolStripMenuItem";
        this.m_WindowTileVertToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
        this.m_WindowTileVertToolStripMenuItem.Text = "Nebeneinander";
        this.m_WindowTileVertToolStripMenuItem.Click += new System.EventHandler(this.m_TileVertMenuItem_Click);
        // 
        // m_WindowArrangeIconsToolStripMenuItem
        // 
        this.m_WindowArrangeIconsToolStripMenuItem.Name = "m_WindowArrangeIconsToolStripMenuItem";
        this.m_WindowArrangeIconsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
        this.m_WindowArrangeIconsToolStripMenuItem.Text = "Symbole anordnen";
        this.m_WindowArrangeIconsToolStripMenuItem.Click += new System.EventHandler(this.m_ArrangeIconsMenuItem_Click);
        // 
        // m_WindowTileChartsHorzToolStripMenuItem
        // 
        this.m_WindowTileChartsHorzToolStripMenuItem.Name = "m_WindowTileChartsHorzToolStripMenuItem";
        this.m_WindowTileChartsHorzToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
        this.m_WindowTileChartsHorzToolStripMenuItem.Text = "Charts übereinander";
        this.m_WindowTileChartsHorzToolStripMenuItem.Click += new System.EventHandler(this.m_TileChartsHorzMenuItem_Click);
        // 
        // m_HelpToolStripMenuItem
        // 
        this.m_HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_HelpHelpToolStripMenuItem,
        this.m_HelpIndexToolStripMenuItem,
        this.toolStripMenuItem3,
        this.m_AboutToolStripMenuItem});
        this.m_HelpToolStripMenuItem.Name = "m_HelpToolStripMenuItem";
        this.m_HelpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
        this.m_HelpToolStripMenuItem.Text = "Hilfe";
        // 
        // m_HelpHelpToolStripMenuItem
        // 
        this.m_HelpHelpToolStripMenuItem.Image = global::Privibex.Eusdoni.Help;
        this.m_HelpHelpToolStripMenuItem.Name = "m_HelpHelpToolStripMenuItem";
        this.m_HelpHelpToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.m_HelpHelpToolStripMenuItem.Text = "Hilfe";
        this.m_HelpHelpToolStripMenuItem.Click += new System.EventHandler(this.m_OnlineHelpMenuItem_Click);
        // 
        // m_HelpIndexToolStripMenuItem
        // 
        this.m_HelpIndexToolStripMenuItem.Image = global::Privibex.Eusdoni.HelpIndex;
        this.m_HelpIndexToolStripMenuItem.Name = "m_HelpIndexToolStripMenuItem";
        this.m_HelpIndexToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.m_HelpIndexToolStripMenuItem.Text = "Index";
        this.m_HelpIndexToolStripMenuItem.Click += new System.EventHandler(this.m_HelpIndexMenuItem_Click);
        // 
        // toolStripMenuItem3
        // 
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        this.toolStripMenuItem3.Size = new System.Drawing.Size(167, 6);
        // 
        // m_AboutToolStripMenuItem
        // 
        this.m_AboutToolStripMenuItem.Name = "m_AboutToolStripMenuItem";
        this.m_AboutToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.m_AboutToolStripMenuItem.Text = "Info über Eusdoni";
        this.m_AboutToolStripMenuItem.Click += new System.EventHandler(this.m_AppAboutMenuItem_Click);
        // 
        // m_ToolStrip
        // 
        this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_FileNewToolStripButton,
        this.m_FileOpenToolStripButton,
        this.m_FileSaveToolStripButton,
        this.m_FilePrintToolStripButton,
        this.m_ToolStripSeparator1,
        this.m_EditDeleteToolStripButton,
        this.m_EditCutToolStripButton,
        this.m_EditCopyToolStripButton,
        this.m_EditPasteToolStripButton,
        this.m_ToolStripSeparator2,
        this.m_TradingSystemStartTestToolStripButton,
        this.m_TradingSystemAbortTestToolStripButton,
        this.m_TradingSystemTradingSystemToolStripButton,
        this.m_TradingSystemResultsToolStripButton,
        this.m_TradingSystemChartToolStripButton,
        this.m_ToolStripSeparator3});
        this.m_ToolStrip.Location = new System.Drawing.Point(0, 24);
        this.m_ToolStrip.Name = "m_ToolStrip";
        this.m_ToolStrip.Size = new System.Drawing.Size(694, 25);
        this.m_ToolStrip.TabIndex = 1;
        this.m_ToolStrip.Text = "toolStrip1";
        // 
        // m_FileNewToolStripButton
        // 
        this.m_FileNewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_FileNewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_FileNewToolStripButton.Image")));
        this.m_FileNewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_FileNewToolStripButton.Name = "m_FileNewToolStripButton";
        this.m_FileNewToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_FileNewToolStripButton.Text = "Erstellt ein neues Dokument.";
        this.m_FileNewToolStripButton.Click += new System.EventHandler(this.FileNewMenuItem_Click);
        // 
        // m_FileOpenToolStripButton
        // 
        this.m_FileOpenToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_FileOpenToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_FileOpenToolStripButton.Image")));
        this.m_FileOpenToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_FileOpenToolStripButton.Name = "m_FileOpenToolStripButton";
        this.m_FileOpenToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_FileOpenToolStripButton.Text = "Öffnet ein bestehendes Dokument.";
        this.m_FileOpenToolStripButton.Click += new System.EventHandler(this.FileOpenMenuItem_Click);
        // 
        // m_FileSaveToolStripButton
        // 
        this.m_FileSaveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_FileSaveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_FileSaveToolStripButton.Image")));
        this.m_FileSaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_FileSaveToolStripButton.Name = "m_FileSaveToolStripButton";
        this.m_FileSaveToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_FileSaveToolStripButton.Text = "Speichert das aktive Dokument.";
        // 
        // m_FilePrintToolStripButton
        // 
        this.m_FilePrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_FilePrintToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_FilePrintToolStripButton.Image")));
        this.m_FilePrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_FilePrintToolStripButton.Name = "m_FilePrintToolStripButton";
        this.m_FilePrintToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_FilePrintToolStripButton.Text = "Drucken ...";
        // 
        // m_ToolStripSeparator1
        // 
        this.m_ToolStripSeparator1.Name = "m_ToolStripSeparator1";
        this.m_ToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        // 
        // m_EditDeleteToolStripButton
        // 
        this.m_EditDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_EditDeleteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_EditDeleteToolStripButton.Image")));
        this.m_EditDeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_EditDeleteToolStripButton.Name = "m_EditDeleteToolStripButton";
        this.m_EditDeleteToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_EditDeleteToolStripButton.Text = "Löscht die Markierung.";
        // 
        // m_EditCutToolStripButton
        // 
        this.m_EditCutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_EditCutToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_EditCutToolStripButton.Image")));
        this.m_EditCutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_EditCutToolStripButton.Name = "m_EditCutToolStripButton";
        this.m_EditCutToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_EditCutToolStripButton.Text = "Entfernt die Markierung und überträgt sie in die Zwischenablage.";
        // 
        // m_EditCopyToolStripButton
        // 
        this.m_EditCopyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_EditCopyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_EditCopyToolStripButton.Image")));
        this.m_EditCopyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_EditCopyToolStripButton.Name = "m_EditCopyToolStripButton";
        this.m_EditCopyToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_EditCopyToolStripButton.Text = "Kopiert die Markierung und überträgt sie in die Zwischenablage.";
        // 
        // m_EditPasteToolStripButton
        // 
        this.m_EditPasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_EditPasteToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_EditPasteToolStripButton.Image")));
        this.m_EditPasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_EditPasteToolStripButton.Name = "m_EditPasteToolStripButton";
        this.m_EditPasteToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_EditPasteToolStripButton.Text = "Fügt den Inhalt der Zwischenablage ein.";
        // 
        // m_ToolStripSeparator2
        // 
        this.m_ToolStripSeparator2.Name = "m_ToolStripSeparator2";
        this.m_ToolStripSeparator2.Size = new System.Drawing.Size(6, 25);
        // 
        // m_TradingSystemStartTestToolStripButton
        // 
        this.m_TradingSystemStartTestToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_TradingSystemStartTestToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_TradingSystemStartTestToolStripButton.Image")));
        this.m_TradingSystemStartTestToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_TradingSystemStartTestToolStripButton.Name = "m_TradingSystemStartTestToolStripButton";
        this.m_TradingSystemStartTestToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_TradingSystemStartTestToolStripButton.Text = "Startet den Test des Handelssystems.";
        // 
        // m_TradingSystemAbortTestToolStripButton
        // 
        this.m_TradingSystemAbortTestToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_TradingSystemAbortTestToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_TradingSystemAbortTestToolStripButton.Image")));
        this.m_TradingSystemAbortTestToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_TradingSystemAbortTestToolStripButton.Name = "m_TradingSystemAbortTestToolStripButton";
        this.m_TradingSystemAbortTestToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_TradingSystemAbortTestToolStripButton.Text = "Bricht die Berechnung,  den Test des Handelssystems, ab.";
        // 
        // m_TradingSystemTradingSystemToolStripButton
        // 
        this.m_TradingSystemTradingSystemToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_TradingSystemTradingSystemToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_TradingSystemTradingSystemToolStripButton.Image")));
        this.m_TradingSystemTradingSystemToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_TradingSystemTradingSystemToolStripButton.Name = "m_TradingSystemTradingSystemToolStripButton";
        this.m_TradingSystemTradingSystemToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_TradingSystemTradingSystemToolStripButton.Text = "Zeigt das Handelssystem/Gruppe an.";
        // 
        // m_TradingSystemResultsToolStripButton
        // 
        this.m_TradingSystemResultsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_TradingSystemResultsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_TradingSystemResultsToolStripButton.Image")));
        this.m_TradingSystemResultsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_TradingSystemResultsToolStripButton.Name = "m_TradingSystemResultsToolStripButton";
        this.m_TradingSystemResultsToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_TradingSystemResultsToolStripButton.Text = "Zeigt die Ergebnisse des Tests an.";
        // 
        // m_TradingSystemChartToolStripButton
        // 
        this.m_TradingSystemChartToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_TradingSystemChartToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_TradingSystemChartToolStripButton.Image")));
        this.m_TradingSystemChartToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_TradingSystemChartToolStripButton.Name = "m_TradingSystemChartToolStripButton";
        this.m_TradingSystemChartToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_TradingSystemChartToolStripButton.Text = "Zeigt den Chart an.";
        // 
        // m_ToolStripSeparator3
        // 
        this.m_ToolStripSeparator3.Name = "m_ToolStripSeparator3";
        this.m_ToolStripSeparator3.Size = new System.Drawing.Size(6, 25);
        // 
        // m_PrintPreviewDialog
        // 
        this.m_PrintPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
        this.m_PrintPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
        this.m_PrintPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
        this.m_PrintPreviewDialog.Enabled = true;
        this.m_PrintPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("m_PrintPreviewDialog.Icon")));
        this.m_PrintPreviewDialog.Name = "m_PrintPreviewDialog";
        this.m_PrintPreviewDialog.Visible = false;
        // 
        // m_PrintDialog
        // 
        this.m_PrintDialog.UseEXDialog = true;
        // 
        // C_MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoScrollMinSize = new System.Drawing.Size(300, 0);
        this.ClientSize = new System.Drawing.Size(694, 384);
        this.Controls.Add(this.m_ToolStrip);
        this.Controls.Add(this.m_MainMenuStrip);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.IsMdiContainer = true;
        this.MainMenuStrip = this.m_MainMenuStrip;
        this.Name = "C_MainForm";
        this.Text = "Eusdoni";
        this.Load += new System.EventHandler(this.C_MainForm_Load);
        this.SizeChanged += new System.EventHandler(this.C_MainForm_SizeChanged);
        this.Move += new System.EventHandler(this.C_MainForm_Move);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(C_MainForm_FormClosing);
        this.m_MainMenuStrip.ResumeLayout(false);
        this.m_MainMenuStrip.PerformLayout();
        this.m_ToolStrip.ResumeLayout(false);
        this.m_ToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Raised after a trading-system form is opened through TradingSystemFormCreated, the Open
    /// command or a recent-file entry; it is null with no subscriber, so every raise checks it
    /// first.
    /// </summary>
    public event D_TradingSystemFormDelegate TradingSystemOpenEvent;

    /// <summary>
    /// Designer container; nothing in this class assigns it, so Dispose finds it null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStripMenuItem m_WindowTileChartsHorzToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileRecentTradingSystemsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileRecentGroupsToolStripMenuItem;
    private System.Windows.Forms.PrintDialog m_PrintDialog;
    private System.Windows.Forms.PageSetupDialog m_PageSetupDialog;
    private System.Windows.Forms.PrintPreviewDialog m_PrintPreviewDialog;
    private System.Windows.Forms.ToolStripButton m_TradingSystemAbortTestToolStripButton;
    private System.Windows.Forms.ToolStripButton m_TradingSystemResultsToolStripButton;
    private System.Windows.Forms.ToolStripMenuItem m_TradingSystemStartTestToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileCloneToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileSaveAsToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton m_TradingSystemStartTestToolStripButton;
    private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator3;
    private System.Windows.Forms.ToolStripButton m_TradingSystemChartToolStripButton;
    private System.Windows.Forms.ToolStripButton m_TradingSystemTradingSystemToolStripButton;
    private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator2;
    private System.Windows.Forms.ToolStripButton m_EditPasteToolStripButton;
    private System.Windows.Forms.ToolStripButton m_EditCopyToolStripButton;
    private System.Windows.Forms.ToolStripButton m_EditCutToolStripButton;
    private System.Windows.Forms.ToolStripButton m_EditDeleteToolStripButton;
    private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator1;
    private System.Windows.Forms.ToolStripButton m_FilePrintToolStripButton;
    private System.Windows.Forms.ToolStripButton m_FileSaveToolStripButton;
    private System.Windows.Forms.ToolStripButton m_FileOpenToolStripButton;
    private System.Windows.Forms.ToolStripButton m_FileNewToolStripButton;
    private System.Windows.Forms.ToolStrip m_ToolStrip;
    private System.Windows.Forms.ToolStripMenuItem m_ViewGlobalCustomItemsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_WindowCascadeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_WindowTileHorzToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_WindowTileVertToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_WindowArrangeIconsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_HelpHelpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_HelpIndexToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_AboutToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem m_TradingSystemTradingSystemToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_TradingSystemChartToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_TradingSystemResultsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_TradingSystemAbortTestToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ExtrasQuotesSourceToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ExtrasPropertiesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ViewTestViewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ViewLogToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ViewSecuritiesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditSelectAllToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditPasteToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditCopyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditCutToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditDeleteAllToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditDeleteToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileExitToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileRecentToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator m_Separator2ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FilePrintPreviewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileOpenToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileCloseToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileSaveToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileNewToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator m_Separator1ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FilePageSetupToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FilePrintToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_FileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ViewToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_ExtrasToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_HelpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_WindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_TradingSystemStripMenuItem;
    private System.Windows.Forms.MenuStrip m_MainMenuStrip;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem m_EditNewItemToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem m_EditPropertiesToolStripMenuItem;

    /// <summary>
    /// Set to the form last constructed; CloseWindowsWhoNeedSecurities returns true at once while
    /// it is still null.
    /// </summary>
    public static C_MainForm m_MainForm;
    /// <summary>
    /// Kept exactly as passed in; the parsed parts go to ShowTestView and m_CommandlineFilename.
    /// </summary>
    private string[] m_CommandlineArgs;
    /// <summary>
    /// True only while WndProc is handling a WM_CLOSE; IsClosing reports it.
    /// </summary>
    private bool mb_Closeing;
    /// <summary>
    /// Set when a child refuses to close during WndProc; it stays set until the next WM_CLOSE
    /// clears it, so any FormClosing raised in between is cancelled.
    /// </summary>
    private bool mb_CancelClose;
    /// <summary>
    /// Set when the user answers No to the save question in WndProc.
    /// </summary>
    private bool mb_DoNotSave;
    /// <summary>
    /// Set when the user answers Yes to the save question in WndProc.
    /// </summary>
    private bool mb_SaveWithoutAsk;
    /// <summary>
    /// Created lazily by the RecentFileList property; go through the property, not the field.
    /// </summary>
    private C_RecentFileList m_RecentFileList;
    /// <summary>
    /// Last bounds seen while the window state was Normal; FormClosing writes these, not the
    /// current bounds.
    /// </summary>
    private Rectangle m_StartDesktopBounds;
    /// <summary>
    /// Two drag bars appended to the toolbar, one filled from the indicator factory and one from
    /// the signal factory.
    /// </summary>
    private C_DragObjectDlgBarToolStrip m_IndicatorDragObjectDlgBarToolStrip;
    private C_DragObjectDlgBarToolStrip m_SignalDragObjectDlgBarToolStrip;
    /// <summary>
    /// Each wrapper pairs a menu item, and its toolbar button where one exists, with the delegate
    /// passed to the matching Enable method.
    /// </summary>
    private C_ToolStripMenuItemWithButton m_FileSaveMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_FileSaveAsMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_FileCloseMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_FileCloneMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_StartTestMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_AbortTestMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_ResultsMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_ChartMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_TradingSystemMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditDeleteMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditInsertMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditDeleteAllMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditCutMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditCopyMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditPasteMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditSelectAllMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_EditPropertiesMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_PageSetupMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_PrintPreviewMenuItemWithButton;
    private C_ToolStripMenuItemWithButton m_PrintMenuItemWithButton;

    /// <summary>
    /// Registry section under which FormClosing writes and Load reads the window placement values.
    /// </summary>
    public const string m_StrDesktopBounds = "DesktopBounds";

    /// <summary>
    /// Win32 window message that asks a window to close; WndProc intercepts it.
    /// </summary>
    private const int WM_CLOSE = 0x0010;

    /// <summary>
    /// Arguments are parsed before InitializeComponent because ShowTestView decides, a few steps
    /// later, whether the test view menu item is shown.
    /// </summary>
    public C_MainForm(string[] args_)
    {
        m_CommandlineArgs = args_;

        // Only the exact, case-sensitive "-TestView" sets ShowTestView; any other argument is
        // taken as a file name.
        foreach (string strArg in args_)
        {
            if (strArg == "-TestView")
                ShowTestView = true;
            else
            {
                // Only the first non-switch argument is kept; later ones are ignored because the
                // field is no longer null.
                if (m_CommandlineFilename == null)
                    m_CommandlineFilename = strArg;
            }
        }

        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        // Created after InitializeComponent so that m_ToolStrip exists; added last, they sit after
        // the third separator.
        m_IndicatorDragObjectDlgBarToolStrip = new C_DragObjectDlgBarToolStrip();
        m_SignalDragObjectDlgBarToolStrip = new C_DragObjectDlgBarToolStrip();

        m_ToolStrip.Items.Add(m_IndicatorDragObjectDlgBarToolStrip);
        m_ToolStrip.Items.Add(m_SignalDragObjectDlgBarToolStrip);

        // Without -TestView the item is made unavailable, so it is hidden, not merely greyed out.
        if (ShowTestView == false)
            m_ViewTestViewToolStripMenuItem.Available = false;

        #region with button
        // Each wrapper is built with a null delegate; a caller later supplies its own through the
        // matching Enable method. The Save As, Close, Clone, Insert, Delete All, Select All,
        // Properties, Page Setup and Print Preview wrappers have no toolbar button.
        this.m_FileSaveMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FileSaveToolStripMenuItem, this.m_FileSaveToolStripButton, (MenuDelegate)null);
        this.m_FileSaveAsMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FileSaveAsToolStripMenuItem, (MenuDelegate)null);
        this.m_FileCloseMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FileCloseToolStripMenuItem, (MenuDelegate)null);
        this.m_FileCloneMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FileCloneToolStripMenuItem, (MenuDelegate)null);
        this.m_StartTestMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_TradingSystemStartTestToolStripMenuItem, this.m_TradingSystemStartTestToolStripButton, (MenuDelegate)null);
        this.m_AbortTestMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_TradingSystemAbortTestToolStripMenuItem, this.m_TradingSystemAbortTestToolStripButton, (MenuDelegate)null);
        this.m_ResultsMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_TradingSystemResultsToolStripMenuItem, this.m_TradingSystemResultsToolStripButton, (MenuDelegate)null);
        this.m_ChartMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_TradingSystemChartToolStripMenuItem, this.m_TradingSystemChartToolStripButton, (MenuDelegate)null);
        this.m_EditDeleteMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditDeleteToolStripMenuItem, this.m_EditDeleteToolStripButton, (MenuDelegate)null);
        this.m_EditInsertMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditNewItemToolStripMenuItem, (MenuDelegate)null);
        this.m_EditDeleteAllMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditDeleteAllToolStripMenuItem, (MenuDelegate)null);
        this.m_EditCutMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditCutToolStripMenuItem, this.m_EditCutToolStripButton, (MenuDelegate)null);
        this.m_EditCopyMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditCopyToolStripMenuItem, this.m_EditCopyToolStripButton, (MenuDelegate)null);
        this.m_EditPasteMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditPasteToolStripMenuItem, this.m_EditPasteToolStripButton, (MenuDelegate)null);
        this.m_EditSelectAllMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditSelectAllToolStripMenuItem, (MenuDelegate)null);
        this.m_EditPropertiesMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_EditPropertiesToolStripMenuItem, (MenuDelegate)null);
        this.m_TradingSystemMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_TradingSystemTradingSystemToolStripMenuItem, this.m_TradingSystemTradingSystemToolStripButton, (MenuDelegate)null);
        this.m_PageSetupMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FilePageSetupToolStripMenuItem, (MenuDelegate)null);
        this.m_PrintPreviewMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FilePrintPreviewToolStripMenuItem, (MenuDelegate)null);
        this.m_PrintMenuItemWithButton = new C_ToolStripMenuItemWithButton(this.m_FilePrintToolStripMenuItem, this.m_FilePrintToolStripButton, (MenuDelegate)null);
        #endregion

        // Wired here rather than in InitializeComponent; each time the File menu opens, the Recent
        // entry is enabled or disabled.
        this.m_FileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.m_FileMenu_Popup);

        // Published before the Idle handler is attached, so static helpers can reach the form from
        // then on.
        m_MainForm = this;
        // Every idle pass runs On_ApplicationIdle, which raises activation changes for MDI
        // children.
        Application.Idle += new EventHandler(On_ApplicationIdle);

        // Help keywords for the main form and for the print preview dialog.
        C_HelpProvider.SetHelpKeyword(this, "welcome.htm");
        C_HelpProvider.SetHelpKeyword(m_PrintPreviewDialog, "hid_file_print_preview.htm");

        // Both drag bars are filled from their factories at start-up; UpdateIndicators and
        // UpdateSignals repeat this later, and the signal bar also gets its own icon.
        m_IndicatorDragObjectDlgBarToolStrip.DragObjectDlgBar.UpdateIndicators(C_IndicatorFactory.GetFactory().GetNamesAndKeys());
        m_SignalDragObjectDlgBarToolStrip.DragObjectDlgBar.UpdateIndicators(C_SignalFactory.GetFactory().GetNamesAndKeys());
        m_SignalDragObjectDlgBarToolStrip.DragObjectDlgBar.SetIcon(C_RM.GetIcon("IDI_SIGNAL"));
    }

    /// <summary>
    /// The MdiClient that IsMdiContainer adds is found by scanning Controls. Its top-left and
    /// bottom-right client corners are converted to screen points separately, so the width and
    /// height are the screen distances between them. For example, corners at (10,60) and (694,384)
    /// give a width of 684 and a height of 324.
    /// </summary>
    public Rectangle MDIClientRectInScreenCoordinates
    {
        get
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is MdiClient mdiClient)
                {
                    // Get the client rectangle
                    Rectangle clientRect = mdiClient.ClientRectangle;

                    // Convert to screen coordinates
                    Point screenStart = mdiClient.PointToScreen(new Point(clientRect.Left, clientRect.Top));
                    Point screenEnd = mdiClient.PointToScreen(new Point(clientRect.Right, clientRect.Bottom));

                    // Create a new Rectangle for the screen coordinates
                    return new Rectangle(
                        screenStart.X,
                        screenStart.Y,
                        screenEnd.X - screenStart.X,
                        screenEnd.Y - screenStart.Y
                    );
                }
            }

            return Rectangle.Empty; // Fallback if MdiClient is not found
        }
    }


    public System.Windows.Forms.PageSetupDialog PageSetupDialog { get { return m_PageSetupDialog; } }
    public System.Windows.Forms.PrintPreviewDialog PrintPreviewDialog { get { return m_PrintPreviewDialog; } }
    public System.Windows.Forms.PrintDialog PrintDialog { get { return m_PrintDialog; } }

    /// <summary>
    /// Lazy creation means the list exists only once a menu handler, Load or a command first needs
    /// it.
    /// </summary>
    public C_RecentFileList RecentFileList
    {
        get
        {
            if (m_RecentFileList == null)
                m_RecentFileList = new C_RecentFileList();
            return m_RecentFileList;
        }
    }

    /// <summary>
    /// MdiParent is set before Show so the form opens inside the MDI client area; subscribers are
    /// told only after it is visible.
    /// </summary>
    public void TradingSystemFormCreated(C_TradingSystemForm rForm_)
    {
        rForm_.MdiParent = this;
        rForm_.Show();
        if (TradingSystemOpenEvent != null)
            TradingSystemOpenEvent(rForm_);
    }

    /// <summary>
    /// Reloads the indicator names and keys from the factory into the indicator drag bar.
    /// </summary>
    public void UpdateIndicators()
    {
        this.m_IndicatorDragObjectDlgBarToolStrip.DragObjectDlgBar.UpdateIndicators(C_IndicatorFactory.GetFactory().GetNamesAndKeys());
    }

    /// <summary>
    /// The signal drag bar is refreshed through the same UpdateIndicators method of its drag bar,
    /// with names and keys from the signal factory.
    /// </summary>
    public void UpdateSignals()
    {
        this.m_SignalDragObjectDlgBarToolStrip.DragObjectDlgBar.UpdateIndicators(C_SignalFactory.GetFactory().GetNamesAndKeys());
    }

    #region active MDI child
    /// <summary>
    /// Child that On_ApplicationIdle last treated as active; it is compared by reference on each
    /// idle pass.
    /// </summary>
    private Form mr_ActiveMdiChild;

    /// <summary>
    /// Mono does not raise an MDI child's Activated and Deactivate on every change of the active child, nor
    /// always in that order; once the messages are handled, a change is raised here to the window left and
    /// then to the window now active, so that the menu and toolbar hold the active window's commands
    /// </summary>
    private void On_ApplicationIdle(object sender, EventArgs e)
    {
        Form rActive = ActiveMdiChild;
        // Once the active child is unchanged, an idle pass ends here without any reflection work.
        if (rActive == mr_ActiveMdiChild)
            return;
        // OnDeactivate and OnActivated are protected members of Form, so they are called by
        // reflection with the NonPublic and Instance flags.
        System.Reflection.BindingFlags eFlags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        // A child closed since the last idle pass is skipped, so no deactivation runs on a
        // disposed form.
        if (mr_ActiveMdiChild != null && !mr_ActiveMdiChild.IsDisposed)
            typeof(Form).GetMethod("OnDeactivate", eFlags).Invoke(mr_ActiveMdiChild, new object[] { EventArgs.Empty });
        // Recorded even when null, so after the last child closes, the next child that becomes
        // active is treated as a change and gets OnActivated.
        mr_ActiveMdiChild = rActive;
        if (rActive != null)
            typeof(Form).GetMethod("OnActivated", eFlags).Invoke(rActive, new object[] { EventArgs.Empty });
    }
    #endregion

    #region menu item with button
    /// <summary>
    /// Each Enable method forwards the caller's delegate to its wrapper unchanged; null is the
    /// value the print methods pass when no printer is usable.
    /// </summary>
    public void EnableFileSave(MenuDelegate pMenuDelegate_)
    {
        m_FileSaveMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableFileSaveAs(MenuDelegate pMenuDelegate_)
    {
        m_FileSaveAsMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableFileClose(MenuDelegate pMenuDelegate_)
    {
        m_FileCloseMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableFileClone(MenuDelegate pMenuDelegate_)
    {
        m_FileCloneMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableStartTest(MenuDelegate pMenuDelegate_)
    {
        m_StartTestMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableAbortTest(MenuDelegate pMenuDelegate_)
    {
        m_AbortTestMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableResults(MenuDelegate pMenuDelegate_)
    {
        m_ResultsMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableChart(MenuDelegate pMenuDelegate_)
    {
        m_ChartMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableTradingSystem(MenuDelegate pMenuDelegate_)
    {
        m_TradingSystemMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditDelete(MenuDelegate pMenuDelegate_)
    {
        m_EditDeleteMenuItemWithButton.Enable(pMenuDelegate_);
    }

    /// <summary>
    /// With a delegate, the New Item entry shows the caller's text. With null, it falls back to the
    /// resource string IDS_NEW_DRAG_ITEM. The text is set before the wrapper is updated.
    /// </summary>
    public void EnableEditInsert(MenuDelegate pMenuDelegate_, string pNewItemText_)
    {
        if (pMenuDelegate_ != null)
            m_EditNewItemToolStripMenuItem.Text = pNewItemText_;
        else
        {
            string strNewItem = C_RM.GetString("IDS_NEW_DRAG_ITEM");
            m_EditNewItemToolStripMenuItem.Text = strNewItem;
        }
        m_EditInsertMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditDeleteAll(MenuDelegate pMenuDelegate_)
    {
        m_EditDeleteAllMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditCut(MenuDelegate pMenuDelegate_)
    {
        m_EditCutMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditCopy(MenuDelegate pMenuDelegate_)
    {
        m_EditCopyMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditPaste(MenuDelegate pMenuDelegate_)
    {
        m_EditPasteMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditSelectAll(MenuDelegate pMenuDelegate_)
    {
        m_EditSelectAllMenuItemWithButton.Enable(pMenuDelegate_);
    }

    public void EnableEditProperties(MenuDelegate pMenuDelegate_)
    {
        m_EditPropertiesMenuItemWithButton.Enable(pMenuDelegate_);
    }

    /// <summary>
    /// The caller's delegate reaches the wrapper only when at least one printer is installed. With
    /// none, or if listing printers throws Win32Exception, null is passed instead.
    /// </summary>
    public void EnablePageSetup(MenuDelegate pMenuDelegate_)
    {
        try
        {
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                m_PageSetupMenuItemWithButton.Enable(pMenuDelegate_);
            else
                m_PageSetupMenuItemWithButton.Enable(null);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            m_PageSetupMenuItemWithButton.Enable(null);
        }
    }

    /// <summary>
    /// Same printer check as EnablePageSetup, applied to the print preview command.
    /// </summary>
    public void EnablePrintPreview(MenuDelegate pMenuDelegate_)
    {
        try
        {
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                m_PrintPreviewMenuItemWithButton.Enable(pMenuDelegate_);
            else
                m_PrintPreviewMenuItemWithButton.Enable(null);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            m_PrintPreviewMenuItemWithButton.Enable(null);
        }
    }

    /// <summary>
    /// Same printer check as EnablePageSetup, applied to the print command and its toolbar button.
    /// </summary>
    public void EnablePrint(MenuDelegate pMenuDelegate_)
    {
        try
        {
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                m_PrintMenuItemWithButton.Enable(pMenuDelegate_);
            else
                m_PrintMenuItemWithButton.Enable(null);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            m_PrintMenuItemWithButton.Enable(null);
        }
    }
    #endregion

    /// <summary>
    /// Closes layout forms first, then the remaining trading-system forms, then the securities
    /// window. It returns false at the first form still not disposed after Close, which is how a
    /// refused close shows, and leaves all later windows open. With no main form it returns true.
    /// </summary>
    public static bool CloseWindowsWhoNeedSecurities()
    {
        if (m_MainForm == null)
            return true;
        // Works on a copy of MdiChildren so that closing windows does not change the list being
        // walked; walking backwards keeps RemoveAt from shifting unvisited entries.
        ArrayList alWindows = new ArrayList(m_MainForm.MdiChildren);
        for (int i = alWindows.Count - 1; i >= 0; i--)
        {
            C_LayoutForm layout = alWindows[i] as C_LayoutForm;
            if (layout != null)
            {
                // Removing each layout form means the second pass only examines the windows that
                // were not layout forms.
                alWindows.RemoveAt(i);
                layout.Close();
                if (layout.IsDisposed == false)
                    return false;
            }
        }

        for (int i = alWindows.Count - 1; i >= 0; i--)
        {
            C_TradingSystemForm tsForm = alWindows[i] as C_TradingSystemForm;
            if (tsForm != null)
            {
                alWindows.RemoveAt(i);
                tsForm.Close();

                if (tsForm.IsDisposed == false)
                    return false;
            }
        }

        // Reached only when every layout and trading-system form in the copy has closed.
        C_SecuritiesWnd.CloseForm();
        return true;
    }

    /// <summary>
    /// Static and set from the constructor's arguments; it decides whether the test view menu item
    /// is available.
    /// </summary>
    public static bool ShowTestView = false;
    /// <summary>
    /// Static file name taken from the command line; Load opens it through RecentFileList.
    /// </summary>
    private static string m_CommandlineFilename = null;

    /// <summary>
    /// True only inside WndProc's WM_CLOSE handling, including while base processing closes the
    /// children.
    /// </summary>
    public bool IsClosing()
    {
        return mb_Closeing;
    }
    /// <summary>
    /// WndProc sets this from a No answer and resets it to false when a child refuses to close and
    /// after base processing returns.
    /// </summary>
    public bool DoNotSave
    {
        get
        {
            return mb_DoNotSave;
        }
        set
        {
            mb_DoNotSave = value;
        }
    }

    /// <summary>
    /// WndProc sets this from a Yes answer and resets it on the same paths as DoNotSave.
    /// </summary>
    public bool SaveWithoutAsk
    {
        get
        {
            return mb_SaveWithoutAsk;
        }
        set
        {
            mb_SaveWithoutAsk = value;
        }
    }


    /// <summary>
    /// Handles WM_CLOSE in three stages: a single save question for all changed children, a
    /// CanCloseForm check on each child, and only then the default close. Any stage can stop the
    /// message before it reaches base, which keeps the window open.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        bool
            bDestroy = m.Msg == WM_CLOSE;
        if (bDestroy)
        {
            // Clears a refusal left from an earlier attempt, so FormClosing does not cancel this
            // one if every child agrees.
            mb_CancelClose = false;
            mb_Closeing = true;
            ArrayList
                alChangedForms = new ArrayList();
            // Only layout and trading-system children with DataChanged are collected; other MDI
            // children play no part in the question.
            foreach (Form frm in MdiChildren)
            {
                C_LayoutForm
                    layoutForm = (frm as C_LayoutForm);
                if (layoutForm != null)
                {
                    if (layoutForm.DataChanged)
                        alChangedForms.Add(layoutForm);
                    continue;
                }
                C_TradingSystemForm
                    tsForm = (frm as C_TradingSystemForm);
                if (tsForm != null)
                {
                    if (tsForm.DataChanged)
                        alChangedForms.Add(tsForm);
                    continue;
                }
            }
            // One question covers all changed forms. Yes sets mb_SaveWithoutAsk and No sets
            // mb_DoNotSave. Cancel returns with the message unprocessed and mb_CancelClose still
            // false, because no child refused.
            if (alChangedForms.Count >= 1)
            {
                switch (C_SaveQuestionMessageBox.Show(alChangedForms))
                {
                    case DialogResult.Yes:
                        mb_SaveWithoutAsk = true;
                        break;
                    case DialogResult.No:
                        mb_DoNotSave = true;
                        break;
                    case DialogResult.Cancel:
                        {
                            mb_Closeing = false;
                            return;
                        }
                }
            }
            // Works on a copy of MdiChildren. Every layout form must agree through CanCloseForm; a
            // trading-system form is asked only when its LayoutForm is null.
            ArrayList
                alWindows = new ArrayList(MdiChildren);
            for (int i = 0; i < alWindows.Count; i++)
            {
                C_LayoutForm
                    layoutForm = (alWindows[i] as C_LayoutForm);
                if (layoutForm != null)
                {
                    // A refusal resets the answer flags and sets mb_CancelClose; returning here
                    // means the message never reaches base.
                    if (layoutForm.CanCloseForm() == false)
                    {
                        mb_SaveWithoutAsk = false;
                        mb_DoNotSave = false;
                        mb_Closeing = false;
                        mb_CancelClose = true;
                        return;
                    }
                    continue;
                }
                C_TradingSystemForm
                    tsForm = (alWindows[i] as C_TradingSystemForm);
                if (tsForm != null
                    && tsForm.LayoutForm == null
                    && tsForm.CanCloseForm() == false)
                {
                    mb_SaveWithoutAsk = false;
                    mb_DoNotSave = false;
                    mb_Closeing = false;
                    mb_CancelClose = true;
                    return;
                }
            }
            // The default close runs only now, closing the children while IsClosing, DoNotSave and
            // SaveWithoutAsk still hold their values. Afterwards every flag returns to false.
            base.WndProc(ref m);
            mb_SaveWithoutAsk = false;
            mb_DoNotSave = false;
            mb_Closeing = false;
            mb_CancelClose = false;
        }
        else
            base.WndProc(ref m);
    }

    [STAThread]
    static void Main(string[] args_)
    {
        // The UI culture is set to German before the form is built, so resource lookups made
        // during construction use German strings.
        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE", false);
        // Set before the form is created, because the form's Load and FormClosing handlers read
        // and write through C_Registry.
        C_Registry.AppString = "EusdoniNET";
        System.Windows.Forms.Application.Run(new C_MainForm(args_));
        // Runs after the message loop has ended, once the main form has closed.
        C_WindowSizeAndPositionDatabase.SaveDatabase();
        // COM call that lets unused COM libraries be unloaded before the process exits.
        RalvoZa.Ole32.C_Ole32.CoFreeUnusedLibraries();
    }

    /// <summary>
    /// Returns the resource name, or the name plus the lowest counter not in use by an unsaved
    /// trading-system form. For example, if unsaved forms are named N and N1, the scans reject N,
    /// then N1, and return N2.
    /// </summary>
    private string NewTradingSystemName()
    {
        string strRet = C_RM.GetString("IDS_NEW_TRADING_SYSTEM_NAME");
        int nNameIndex = 0;
        bool bNameFound;
        do
        {
            bNameFound = false;
            foreach (Form frm in MdiChildren)
            {
                C_TradingSystemForm
                    tsForm = (frm as C_TradingSystemForm);
                if (tsForm != null)
                {
                    // Only forms with an empty Path count, so a saved trading system with the same
                    // name does not force a suffix.
                    if (tsForm.GetTradingSystemData().Path.Length == 0
                        && tsForm.GetTradingSystemData().Name == strRet)
                    {
                        bNameFound = true;
                        nNameIndex++;
                        strRet = C_RM.GetString("IDS_NEW_TRADING_SYSTEM_NAME") + nNameIndex.ToString();
                        // The break restarts the scan from the first child with the new candidate,
                        // because an earlier child may already hold that name.
                        break;
                    }
                }
            }
        } while (bNameFound);
        return strRet;
    }

    private void FileNewMenuItem_Click(object sender, System.EventArgs e)
    {
        using C_FileNewForm dlg = new C_FileNewForm();

        // Index 0 creates a trading system and index 1 a group; any other index does nothing. The
        // dialog is disposed when the method ends, by the using declaration.
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
            C_TradingSystemData
                tsData;
            switch (dlg.SelectedIndex)
            {
                case 0:  // Handelssystem
                    // The per-user template under ApplicationData is tried first, then one beside
                    // the executable; each lookup yields null if it does not produce a
                    // C_TradingSystemData.
                    tsData = C_RecentFileList.OpenFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Eusdoni\\default.tsy", false) as C_TradingSystemData;
                    if (tsData == null)
                    {
                        tsData = C_RecentFileList.OpenFile(System.Windows.Forms.Application.StartupPath + "\\default.tsy", false) as C_TradingSystemData;
                    }
                    if (tsData != null)
                    {
                        // A loaded template gets a fresh unique name, and ResetPath is called on
                        // it before the form is built.
                        tsData.Name = NewTradingSystemName();
                        tsData.ResetPath();
                        TradingSystemFormCreated(new C_TradingSystemForm(tsData, true));
                    }
                    else
                    {
                        // Without any template, a new data object carrying only the generated name
                        // is used.
                        TradingSystemFormCreated(new C_TradingSystemForm(new C_TradingSystemData(NewTradingSystemName()), true));
                    }
                    break;
                case 1:  // Handelssystemgruppe
                    // A new group is shown directly as an MDI child; TradingSystemOpenEvent is not
                    // raised for it.
                    C_LayoutForm frm = new C_LayoutForm(null);
                    frm.MdiParent = this;
                    frm.Show();
                    break;
                default:
                    break;
            }
        }
    }
    private void ViewSecuritiesMenuItem_Click(object sender, System.EventArgs e)
    {
        C_SecuritiesWnd.OpenForm(this);
    }
    private void FileExitMenuItem_Click(object sender, System.EventArgs e)
    {
        // Close sends WM_CLOSE, so exiting goes through the same save question and checks in
        // WndProc as any other close.
        Close();
    }
    private void ViewGlobalCustomItemsMenuItem_Click(object sender, System.EventArgs e)
    {
        C_CustomIndicatorsForm.OpenForm(this);
    }

    private void m_TestViewMenuItem_Click(object sender, System.EventArgs e)
    {
        // The test form is shown modeless and without MdiParent, so it opens as a separate
        // top-level window.
        C_TestForm
            form = new C_TestForm();
        form.Show();
    }

    private void m_PropertiesMenuItem_Click(object sender, System.EventArgs e)
    {
        // Shown modally and disposed right after it closes.
        C_PropertiesForm dlg = new C_PropertiesForm();

        dlg.ShowDialog();
        dlg.Dispose();
    }

    private void m_FileMenu_Popup(object sender, System.EventArgs e)
    {
        // Enabled when either recent list holds at least one entry; the submenus themselves are
        // built when Recent opens.
        m_FileRecentToolStripMenuItem.Enabled = (RecentFileList.TradingSystemCount > 0 || RecentFileList.GroupCount > 0 ? true : false);
    }
    /// <summary>
    /// The clicked entry's position equals its index in the group list, because
    /// On_RecentFilesMenuItemDropDownOpening adds entries in list order; true selects the group
    /// list.
    /// </summary>
    private void RecentGroupsMenuItem_Click(object sender, System.EventArgs e)
    {
        ToolStripMenuItem
            menuItem = sender as ToolStripMenuItem;
        int
            nIndex = m_FileRecentGroupsToolStripMenuItem.DropDownItems.IndexOf(menuItem);
        C_TradingSystemForm
            form = RecentFileList.OpenFile(this, nIndex, true) as C_TradingSystemForm;
        if (form != null && TradingSystemOpenEvent != null)
            TradingSystemOpenEvent(form);
    }
    /// <summary>
    /// Same lookup as for groups, with false selecting the trading-system list.
    /// </summary>
    private void RecentTradingSystemsMenuItem_Click(object sender, System.EventArgs e)
    {
        ToolStripMenuItem
            menuItem = sender as ToolStripMenuItem;
        int
            nIndex = m_FileRecentTradingSystemsToolStripMenuItem.DropDownItems.IndexOf(menuItem);
        C_TradingSystemForm
            form = RecentFileList.OpenFile(this, nIndex, false) as C_TradingSystemForm;
        if (form != null && TradingSystemOpenEvent != null)
            TradingSystemOpenEvent(form);
    }

    private void m_QuotesSourceMenuItem_Click(object sender, System.EventArgs e)
    {
        C_QuotesSourceForm form = new C_QuotesSourceForm();
        form.ShowDialog();
        form.Dispose();
    }

    private void FileOpenMenuItem_Click(object sender, System.EventArgs e)
    {
        // Subscribers are told only when OpenFile returns a C_TradingSystemForm; any other result,
        // including null, raises nothing.
        C_TradingSystemForm
            form = RecentFileList.OpenFile(this) as C_TradingSystemForm;
        if (form != null && TradingSystemOpenEvent != null)
            TradingSystemOpenEvent(form);
    }

    private void m_AppAboutMenuItem_Click(object sender, System.EventArgs e)
    {
        // The Registered flag chooses which about dialog is shown; either one is modal and
        // disposed afterwards.
        if (C_Shareware.GetShareware().Registered)
        {
            C_RegisteredAboutForm dlg = new C_RegisteredAboutForm();
            dlg.ShowDialog();
            dlg.Dispose();
        }
        else
        {
            C_AboutForm dlg = new C_AboutForm();
            dlg.ShowDialog();
            dlg.Dispose();
        }
    }

    private void m_OnlineHelpMenuItem_Click(object sender, System.EventArgs e)
    {
        // Both help commands open the compiled help file expected next to the executable.
        Help.ShowHelp(this, Application.StartupPath + "\\Eusdoni.chm");
    }

    private void m_HelpIndexMenuItem_Click(object sender, System.EventArgs e)
    {
        Help.ShowHelpIndex(this, Application.StartupPath + "\\Eusdoni.chm");
    }

    private void m_CascadeMenuItem_Click(object sender, System.EventArgs e)
    {
        LayoutMdi(MdiLayout.Cascade);
    }

    private void m_TileHorzMenuItem_Click(object sender, System.EventArgs e)
    {
        LayoutMdi(MdiLayout.TileHorizontal);
    }

    private void m_TileVertMenuItem_Click(object sender, System.EventArgs e)
    {
        LayoutMdi(MdiLayout.TileVertical);
    }

    /// <summary>
    /// Stacks all chart children vertically in equal strips across the client width. Other children
    /// are left where they are.
    /// </summary>
    private void m_TileChartsHorzMenuItem_Click(object sender, System.EventArgs e)
    {
        ArrayList
            alChartForms = new ArrayList();
        foreach (Form wnd in MdiChildren)
        {
            if (wnd is C_ChartForm)
                alChartForms.Add(wnd);
        }
        // With no chart, or with only one, nothing is rearranged; the Window menu disables the
        // item in the same case.
        if (alChartForms.Count <= 1)
            return;

        Rectangle
            rect = this.ClientRectangle;
        // The client height, minus the toolbar, the menu and a 4-pixel margin, is split evenly
        // among the charts. For example, 384 - 25 - 24 - 4 = 331 over 2 charts gives strips 165
        // high, and the remaining pixel is lost to integer division.
        int
            nHeightDiff = (rect.Height
                           - m_ToolStrip.Bounds.Height
                           - m_MainMenuStrip.Bounds.Height
                           - 4)
                          / alChartForms.Count;
        for (int i = 0; i < alChartForms.Count; i++)
        {
            Form
                frm = (Form)alChartForms[i];
            // Chart i starts at i strips below the top and is 4 pixels narrower than the client
            // area; BringToFront keeps the stacked charts above other children.
            Rectangle
                rectNew = new Rectangle(rect.Left, rect.Top + (nHeightDiff * i), rect.Width - 4, nHeightDiff);
            frm.Bounds = rectNew;
            frm.BringToFront();
        }
    }

    private void m_WindowMenuItem_Popup(object sender, System.EventArgs e)
    {
        int
            nCount = 0;
        foreach (Form wnd in MdiChildren)
        {
            if (wnd is C_ChartForm)
                nCount++;
        }
        // Enabled only with two or more chart forms, matching the guard in
        // m_TileChartsHorzMenuItem_Click.
        m_WindowTileChartsHorzToolStripMenuItem.Enabled = (nCount >= 2 ? true : false);
    }

    private void m_ArrangeIconsMenuItem_Click(object sender, EventArgs e)
    {
        LayoutMdi(MdiLayout.ArrangeIcons);
    }

    /// <summary>
    /// Both submenus are rebuilt from RecentFileList each time Recent opens, so the entries always
    /// reflect the current lists.
    /// </summary>
    private void On_RecentFilesMenuItemDropDownOpening(object sender, EventArgs e)
    {
        m_FileRecentTradingSystemsToolStripMenuItem.DropDownItems.Clear();
        if (RecentFileList.TradingSystemCount > 0)
        {
            m_FileRecentTradingSystemsToolStripMenuItem.Enabled = true;
            for (int i = 1; i <= RecentFileList.TradingSystemCount; i++)
            {
                string
                    str;

                // Entries 1 to 9 get their digit as access key. Entry 10 is labelled 1&0, making 0
                // its key, and entries from 11 on have no access key.
                if (i < 10)
                    str = "&" + i.ToString();
                else
                {
                    if (i == 10)
                        str = "1&0";
                    else
                        str = i.ToString();
                }
                // The entry text joins the label and the list item at index i - 1; the click
                // handler later maps the entry back to that index.
                str = str + " " + RecentFileList.GetTradingSystem(i - 1);
                ToolStripMenuItem
                    menuItem = new ToolStripMenuItem(str);
                menuItem.Click += new System.EventHandler(RecentTradingSystemsMenuItem_Click);
                m_FileRecentTradingSystemsToolStripMenuItem.DropDownItems.Add(menuItem);
            }
        }
        else
            m_FileRecentTradingSystemsToolStripMenuItem.Enabled = false;

        // The group submenu is built the same way as the trading-system submenu, with clicks going
        // to RecentGroupsMenuItem_Click.
        m_FileRecentGroupsToolStripMenuItem.DropDownItems.Clear();
        if (RecentFileList.GroupCount > 0)
        {
            m_FileRecentGroupsToolStripMenuItem.Enabled = true;
            for (int i = 1; i <= RecentFileList.GroupCount; i++)
            {
                string
                    str;

                if (i < 10)
                    str = "&" + i.ToString();
                else
                {
                    if (i == 10)
                        str = "1&0";
                    else
                        str = i.ToString();
                }
                str = str + " " + RecentFileList.GetGroup(i - 1);
                ToolStripMenuItem
                    menuItem = new ToolStripMenuItem(str);
                menuItem.Click += new System.EventHandler(RecentGroupsMenuItem_Click);
                m_FileRecentGroupsToolStripMenuItem.DropDownItems.Add(menuItem);
            }
        }
        else
            m_FileRecentGroupsToolStripMenuItem.Enabled = false;
    }

    private void ViewLogMenuItem_Click(object sender, EventArgs e)
    {
        C_LogForm.OpenForm(this);
    }

    private void C_MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // A refusal recorded in WndProc cancels this close, and nothing is written to the
        // registry.
        if (mb_CancelClose)
        {
            e.Cancel = true;
            return;
        }

        // The working-area size of the first screen in Screen.AllScreens is stored, so Load can
        // skip restoring when the screen has changed.
        Screen[] aWindows = System.Windows.Forms.Screen.AllScreens;
        int mstrtup_screenwidth;
        int mstrtup_screenheight;
        Rectangle rect = aWindows[0].WorkingArea;
        mstrtup_screenwidth = rect.Width;
        mstrtup_screenheight = aWindows[0].WorkingArea.Height;

        C_Registry.SetUserSettingsInt(m_StrDesktopBounds, "ScreenWidth", mstrtup_screenwidth);
        C_Registry.SetUserSettingsInt(m_StrDesktopBounds, "ScreenHeight", mstrtup_screenheight);
        C_Registry.SetUserSettingsBool(m_StrDesktopBounds, "Maximized", this.WindowState == FormWindowState.Maximized ? true : false);
        // m_StartDesktopBounds is stored rather than the current bounds, so a maximized window
        // saves its restored size and position.
        C_Registry.SetUserSettingsInt(m_StrDesktopBounds, "DesktopX", m_StartDesktopBounds.X);
        C_Registry.SetUserSettingsInt(m_StrDesktopBounds, "DesktopY", m_StartDesktopBounds.Y);
        C_Registry.SetUserSettingsInt(m_StrDesktopBounds, "Width", m_StartDesktopBounds.Width);
        C_Registry.SetUserSettingsInt(m_StrDesktopBounds, "Height", m_StartDesktopBounds.Height);
    }

    private void C_MainForm_Load(object sender, EventArgs e)
    {
        // The bounds from the designer size are recorded first, so FormClosing has valid values
        // even if nothing is restored below.
        m_StartDesktopBounds = this.DesktopBounds;
        if (m_CommandlineFilename != null)
            RecentFileList.OpenTradingSystem(this, m_CommandlineFilename, true);

        bool
            bMaximized,
            bValueUnset;
        // If Maximized has never been stored, nothing else is read and the default placement
        // stays.
        bMaximized = C_Registry.GetUserSettingsBool(m_StrDesktopBounds, "Maximized", false, out bValueUnset);
        if (bValueUnset)
            return;
        int mstrtup_screenwidth;
        // Each default value lies outside its accepted range, so a missing value ends the restore.
        // The screen size must be at least 640 by 480 and at most 32000.
        mstrtup_screenwidth = C_Registry.GetUserSettingsInt(m_StrDesktopBounds, "ScreenWidth", -1);
        if (mstrtup_screenwidth < 640 || mstrtup_screenwidth > 32000)
            return;

        int mstrtup_screenheight;
        mstrtup_screenheight = C_Registry.GetUserSettingsInt(m_StrDesktopBounds, "ScreenHeight", -1);
        if (mstrtup_screenheight < 480 || mstrtup_screenheight > 32000)
            return;

        int
            strtup_X;
        // Positions are accepted within plus or minus 100000, and sizes within 0 to 100000.
        strtup_X = C_Registry.GetUserSettingsInt(m_StrDesktopBounds, "DesktopX", -1000000);
        if (strtup_X < -100000 || strtup_X > 100000)
            return;

        int
            strtup_Y;
        strtup_Y = C_Registry.GetUserSettingsInt(m_StrDesktopBounds, "DesktopY", -1000000);
        if (strtup_Y < -100000 || strtup_Y > 100000)
            return;

        int
            strtup_Width;
        strtup_Width = C_Registry.GetUserSettingsInt(m_StrDesktopBounds, "Width", -1);
        if (strtup_Width < 0 || strtup_Width > 100000)
            return;

        int
            strtup_Height;
        strtup_Height = C_Registry.GetUserSettingsInt(m_StrDesktopBounds, "Height", -1);
        if (strtup_Height < 0 || strtup_Height > 100000)
            return;

        Screen[] aWindows = System.Windows.Forms.Screen.AllScreens;
        Rectangle rect = aWindows[0].WorkingArea;

        // Restoring happens only if the first screen's working area has exactly the saved width
        // and height.
        if (mstrtup_screenwidth != rect.Width)
            return;
        if (mstrtup_screenheight != rect.Height)
            return;
        // At least 300 pixels of width must stay on screen past the left edge. For example, with
        // Left 0, X -900 and width 1000, the overhang is 100, so X becomes 300 - 1000 = -700. A
        // window narrower than 300 is moved to X = Left.
        if (strtup_X < rect.Left)
        {
            int
                nOverHang = strtup_X + strtup_Width - rect.Left;
            if (nOverHang < 300)
            {
                strtup_X = rect.Left + 300 - strtup_Width;
                if (strtup_X > rect.Left)
                    strtup_X = rect.Left;
            }
        }
        // The right edge works the same way. For example, with Right 1280, X 1100 and width 800,
        // only 180 pixels are visible, so X becomes 980 and 300 pixels show.
        if (strtup_X + strtup_Width > rect.Right)
        {
            int
                nOverHang = strtup_Width - (strtup_X + strtup_Width - rect.Right);
            if (nOverHang < 300)
            {
                strtup_X = rect.Right - 300;
                if (strtup_X + strtup_Width < rect.Right)
                    strtup_X = rect.Right - strtup_Width;
            }
        }
        // Vertically the minimum visible part is 100 pixels, applied first at the top edge and
        // then at the bottom edge.
        if (strtup_Y < rect.Top)
        {
            int
                nOverHang = strtup_Y + strtup_Height - rect.Top;
            if (nOverHang < 100)
            {
                strtup_Y = rect.Top + 100 - strtup_Height;
                if (strtup_Y > rect.Top)
                    strtup_Y = rect.Top;
            }
        }
        if (strtup_Y + strtup_Height > rect.Bottom)
        {
            int
                nOverHang = strtup_Height - (strtup_Y + strtup_Height - rect.Bottom);
            if (nOverHang < 100)
            {
                strtup_Y = rect.Bottom - 100;
                if (strtup_Y + strtup_Height < rect.Bottom)
                    strtup_Y = rect.Bottom - strtup_Height;
            }
        }
        // The bounds are set before maximizing, so restoring from maximized returns to them.
        this.DesktopBounds = new Rectangle(strtup_X, strtup_Y, strtup_Width, strtup_Height);
        if (bMaximized)
            this.WindowState = FormWindowState.Maximized;
    }

    private void C_MainForm_SizeChanged(object sender, EventArgs e)
    {
        // Only the Normal state updates the saved bounds, so maximizing or minimizing never
        // overwrites the restored size that FormClosing stores.
        if (this.WindowState == FormWindowState.Normal)
            m_StartDesktopBounds = this.DesktopBounds;
    }

    private void C_MainForm_Move(object sender, System.EventArgs e)
    {
        // Moves in the Normal state update the saved bounds, for the same reason as in
        // C_MainForm_SizeChanged.
        if (this.WindowState == FormWindowState.Normal)
            m_StartDesktopBounds = this.DesktopBounds;
    }
}
