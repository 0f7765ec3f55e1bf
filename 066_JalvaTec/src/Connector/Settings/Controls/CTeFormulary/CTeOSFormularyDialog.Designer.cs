using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using JalvaTec.eForms.New.Core.Business.Model.Connector;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.New.Core.Security;
using JalvaTec.eForms.Services;
using ServiceStack.Common.Extensions;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.Core.Transactions;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.Core.Exceptions;
using JalvaTec.Connector.Settings.Class;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeOSFormularyDialog
    {
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeOSFormularyDialog));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem98 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab98 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance155 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance156 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance170 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance193 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance196 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance209 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance210 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance211 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance212 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance213 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance214 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance220 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance221 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance222 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance225 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance230 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem99 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance215 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance216 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem100 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance217 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem101 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance218 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem102 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance219 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance231 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance232 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance223 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance224 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance229 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance237 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem103 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance226 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance227 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance238 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance240 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance241 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance242 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem104 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance233 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance234 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.automaticFieldsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dataSet1 = new System.Data.DataSet();
            this.dtAutomaticFields = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.tabRodoviario300 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel13 = new System.Windows.Forms.Panel();
            this.gbBurden300 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox52 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtDocOrigRodoOS_2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtDocOrigRodoOSDuplex_2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtDocOrigRodoOSDuplex = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel177 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel178 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel179 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel180 = new Infragistics.Win.Misc.UltraLabel();
            this.txtDocOrigRodoOS = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtRoadOS_2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnRodoOSSearch_2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel181 = new Infragistics.Win.Misc.UltraLabel();
            this.txtRoadOS = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnRodoOSSearch = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel182 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBarRodoviario300 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox11 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel29 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel30 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel31 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel32 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox12 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox14 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel33 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel35 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor5 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel39 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor6 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton4 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel40 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox16 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox17 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel41 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel42 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor6 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor7 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton5 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel43 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor8 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton6 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel44 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox18 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox19 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel45 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor7 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel46 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor8 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor9 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton7 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel47 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor10 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton8 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel48 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox20 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor9 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel49 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor11 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton9 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel50 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new System.Windows.Forms.Panel();
            this.ultraGroupBox21 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel51 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor10 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor12 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel52 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor11 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraButton10 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel53 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox22 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel54 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor12 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumericEditor13 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel55 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor13 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton11 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel56 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel8 = new System.Windows.Forms.Panel();
            this.ultraGroupBox23 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel57 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor14 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor14 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton12 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel58 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox24 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor15 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel59 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor15 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton13 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel60 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAutomaticFields)).BeginInit();
            this.tabRodoviario300.SuspendLayout();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbBurden300)).BeginInit();
            this.gbBurden300.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox52)).BeginInit();
            this.ultraGroupBox52.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOS_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOSDuplex_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOSDuplex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRoadOS_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRoadOS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBarRodoviario300)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl5.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).BeginInit();
            this.ultraGroupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).BeginInit();
            this.ultraGroupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).BeginInit();
            this.ultraGroupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox16)).BeginInit();
            this.ultraGroupBox16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox17)).BeginInit();
            this.ultraGroupBox17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox18)).BeginInit();
            this.ultraGroupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox19)).BeginInit();
            this.ultraGroupBox19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox20)).BeginInit();
            this.ultraGroupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar4)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox21)).BeginInit();
            this.ultraGroupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox22)).BeginInit();
            this.ultraGroupBox22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar5)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox23)).BeginInit();
            this.ultraGroupBox23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox24)).BeginInit();
            this.ultraGroupBox24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar6)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            this.ultraTabPageControl1.Controls.Add(this.panel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(703, 370);
            // 
            // panel1
            this.panel1.Controls.Add(this.ultraLabel26);
            this.panel1.Controls.Add(this.txtId);
            this.panel1.Controls.Add(this.ultraLabel25);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.ultraGroupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(703, 370);
            this.panel1.TabIndex=61;
            // 
            // ultraLabel26
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel26.TabIndex=65;
            this.ultraLabel26.Text = "Id:";
            // 
            // txtId
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.Appearance = appearance1;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtId.Location = new System.Drawing.Point(65, 9);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(75, 21);
            this.txtId.TabIndex=64;
            // 
            // ultraLabel25
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(11, 39);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel25.TabIndex=63;
            this.ultraLabel25.Text = "Nome:";
            // 
            // txtName
            appearance5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance5;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtName.Location = new System.Drawing.Point(65, 36);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(272, 21);
            this.txtName.TabIndex=0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraGroupBox2
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox2.Controls.Add(this.toolStrip1);
            this.ultraGroupBox2.Controls.Add(this.automaticFieldsGrid);
            this.ultraGroupBox2.Location = new System.Drawing.Point(11, 63);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(683, 293);
            this.ultraGroupBox2.TabIndex=1;
            this.ultraGroupBox2.Text = "Campos Automáticos:";
            // 
            // toolStrip1
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAutomaticFields,
            this.btnRemoveAutomaticFields});
            this.toolStrip1.Location = new System.Drawing.Point(1, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(681, 25);
            this.toolStrip1.TabIndex=0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddAutomaticFields
            this.btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            this.btnAddAutomaticFields.Size = new System.Drawing.Size(23, 22);
            this.btnAddAutomaticFields.Text = "Adicionar formulário";
            this.btnAddAutomaticFields.ToolTipText = "Adicionar";
            this.btnAddAutomaticFields.Click += new System.EventHandler(this.btnAddAutomaticFields_Click);
            // 
            // btnRemoveAutomaticFields
            this.btnRemoveAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAutomaticFields.Image")));
            this.btnRemoveAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAutomaticFields.Name = "btnRemoveAutomaticFields";
            this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveAutomaticFields.Text = "Remover";
            this.btnRemoveAutomaticFields.Click += new System.EventHandler(this.btnRemoveAutomaticFields_Click);
            // 
            // automaticFieldsGrid
            this.automaticFieldsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.automaticFieldsGrid.DataMember = "dtAutomaticFields";
            this.automaticFieldsGrid.DataSource = this.dataSet1;
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.ButtonAppearance = appearance3;
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.automaticFieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.automaticFieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.automaticFieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.automaticFieldsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.automaticFieldsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.automaticFieldsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.automaticFieldsGrid.Location = new System.Drawing.Point(1, 44);
            this.automaticFieldsGrid.Name = "automaticFieldsGrid";
            this.automaticFieldsGrid.Size = new System.Drawing.Size(678, 249);
            this.automaticFieldsGrid.TabIndex=1;
            this.automaticFieldsGrid.Text = "ultraGrid1";
            this.automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.automaticFieldsGrid_BeforeCellUpdate);
            // 
            // dataSet1
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtAutomaticFields});
            // 
            // dtAutomaticFields
            this.dtAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtAutomaticFields.TableName = "dtAutomaticFields";
            // 
            // dataColumn1
            this.dataColumn1.Caption = "Nome";
            this.dataColumn1.ColumnName = "name";
            // 
            // dataColumn2
            this.dataColumn2.Caption = "Valor";
            this.dataColumn2.ColumnName = "value";
            // 
            // tabRodoviario300
            this.tabRodoviario300.Controls.Add(this.panel13);
            this.tabRodoviario300.Controls.Add(this.ultraExplorerBarRodoviario300);
            this.tabRodoviario300.Location = new System.Drawing.Point(-10000, -10000);
            this.tabRodoviario300.Name = "tabRodoviario300";
            this.tabRodoviario300.Size = new System.Drawing.Size(703, 370);
            // 
            // panel13
            this.panel13.Controls.Add(this.gbBurden300);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(199, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(504, 370);
            this.panel13.TabIndex=2;
            // 
            // gbBurden300
            this.gbBurden300.Controls.Add(this.ultraGroupBox52);
            this.gbBurden300.Controls.Add(this.txtRoadOS_2);
            this.gbBurden300.Controls.Add(this.btnRodoOSSearch_2);
            this.gbBurden300.Controls.Add(this.ultraLabel181);
            this.gbBurden300.Controls.Add(this.txtRoadOS);
            this.gbBurden300.Controls.Add(this.btnRodoOSSearch);
            this.gbBurden300.Controls.Add(this.ultraLabel182);
            this.gbBurden300.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbBurden300.Location = new System.Drawing.Point(11, 10);
            this.gbBurden300.Name = "gbBurden300";
            this.gbBurden300.Size = new System.Drawing.Size(463, 178);
            this.gbBurden300.TabIndex=61;
            this.gbBurden300.Text = "Rodoviário";
            // 
            // ultraGroupBox52
            this.ultraGroupBox52.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigRodoOS_2);
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigRodoOSDuplex_2);
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigRodoOSDuplex);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel177);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel178);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel179);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel180);
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigRodoOS);
            this.ultraGroupBox52.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox52.Name = "ultraGroupBox52";
            this.ultraGroupBox52.Size = new System.Drawing.Size(436, 82);
            this.ultraGroupBox52.TabIndex=5;
            this.ultraGroupBox52.Text = "Número de documentos originários";
            // 
            // txtDocOrigRodoOS_2
            appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigRodoOS_2.Appearance = appearance2;
            this.txtDocOrigRodoOS_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigRodoOS_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtDocOrigRodoOS_2.Location = new System.Drawing.Point(47, 51);
            this.txtDocOrigRodoOS_2.MaskInput = "nnn";
            this.txtDocOrigRodoOS_2.Name = "txtDocOrigRodoOS_2";
            this.txtDocOrigRodoOS_2.Nullable = true;
            this.txtDocOrigRodoOS_2.PromptChar = ' ';
            this.txtDocOrigRodoOS_2.Size = new System.Drawing.Size(61, 21);
            this.txtDocOrigRodoOS_2.TabIndex=71;
            this.txtDocOrigRodoOS_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtDocOrigRodoOSDuplex_2
            this.txtDocOrigRodoOSDuplex_2.AlwaysInEditMode = true;
            appearance99.BackColor = System.Drawing.Color.White;
            this.txtDocOrigRodoOSDuplex_2.Appearance = appearance99;
            this.txtDocOrigRodoOSDuplex_2.BackColor = System.Drawing.Color.White;
            this.txtDocOrigRodoOSDuplex_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtDocOrigRodoOSDuplex_2.Location = new System.Drawing.Point(251, 51);
            this.txtDocOrigRodoOSDuplex_2.MaskInput = "nnn";
            this.txtDocOrigRodoOSDuplex_2.MaxValue = 990;
            this.txtDocOrigRodoOSDuplex_2.MinValue = 1;
            this.txtDocOrigRodoOSDuplex_2.Name = "txtDocOrigRodoOSDuplex_2";
            this.txtDocOrigRodoOSDuplex_2.Nullable = true;
            this.txtDocOrigRodoOSDuplex_2.PromptChar = ' ';
            this.txtDocOrigRodoOSDuplex_2.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigRodoOSDuplex_2.TabIndex=70;
            this.txtDocOrigRodoOSDuplex_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigRodoOSDuplex_2.ValidationError += this.NumericTxtValidationError;
            // 
            // txtDocOrigRodoOSDuplex
            this.txtDocOrigRodoOSDuplex.AlwaysInEditMode = true;
            appearance100.BackColor = System.Drawing.Color.White;
            this.txtDocOrigRodoOSDuplex.Appearance = appearance100;
            this.txtDocOrigRodoOSDuplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigRodoOSDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtDocOrigRodoOSDuplex.Location = new System.Drawing.Point(251, 24);
            this.txtDocOrigRodoOSDuplex.MaskInput = "nnn";
            this.txtDocOrigRodoOSDuplex.MaxValue = 990;
            this.txtDocOrigRodoOSDuplex.MinValue = 1;
            this.txtDocOrigRodoOSDuplex.Name = "txtDocOrigRodoOSDuplex";
            this.txtDocOrigRodoOSDuplex.Nullable = true;
            this.txtDocOrigRodoOSDuplex.PromptChar = ' ';
            this.txtDocOrigRodoOSDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigRodoOSDuplex.TabIndex=69;
            this.txtDocOrigRodoOSDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigRodoOSDuplex.ValidationError += this.NumericTxtValidationError;
            // 
            // ultraLabel177
            this.ultraLabel177.AutoSize = true;
            this.ultraLabel177.Location = new System.Drawing.Point(134, 55);
            this.ultraLabel177.Name = "ultraLabel177";
            this.ultraLabel177.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel177.TabIndex=68;
            this.ultraLabel177.Text = "2ª via frente (dúplex): ";
            // 
            // ultraLabel178
            this.ultraLabel178.AutoSize = true;
            this.ultraLabel178.Location = new System.Drawing.Point(134, 28);
            this.ultraLabel178.Name = "ultraLabel178";
            this.ultraLabel178.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel178.TabIndex=67;
            this.ultraLabel178.Text = "1ª via frente (dúplex): ";
            // 
            // ultraLabel179
            this.ultraLabel179.AutoSize = true;
            this.ultraLabel179.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel179.Name = "ultraLabel179";
            this.ultraLabel179.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel179.TabIndex=52;
            this.ultraLabel179.Text = "2ª via:";
            // 
            // ultraLabel180
            this.ultraLabel180.AutoSize = true;
            this.ultraLabel180.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel180.Name = "ultraLabel180";
            this.ultraLabel180.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel180.TabIndex=50;
            this.ultraLabel180.Text = "1ª via:";
            // 
            // txtDocOrigRodoOS
            appearance105.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigRodoOS.Appearance = appearance105;
            this.txtDocOrigRodoOS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigRodoOS.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtDocOrigRodoOS.Location = new System.Drawing.Point(47, 24);
            this.txtDocOrigRodoOS.MaskInput = "nnn";
            this.txtDocOrigRodoOS.Name = "txtDocOrigRodoOS";
            this.txtDocOrigRodoOS.Nullable = true;
            this.txtDocOrigRodoOS.PromptChar = ' ';
            this.txtDocOrigRodoOS.Size = new System.Drawing.Size(61, 21);
            this.txtDocOrigRodoOS.TabIndex=1;
            this.txtDocOrigRodoOS.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtRoadOS_2
            appearance106.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance106.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtRoadOS_2.Appearance = appearance106;
            this.txtRoadOS_2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtRoadOS_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtRoadOS_2.Location = new System.Drawing.Point(115, 53);
            this.txtRoadOS_2.Name = "txtRoadOS_2";
            this.txtRoadOS_2.ReadOnly = true;
            this.txtRoadOS_2.Size = new System.Drawing.Size(269, 21);
            this.txtRoadOS_2.TabIndex=3;
            this.txtRoadOS_2.TabStop = false;
            this.txtRoadOS_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnRodoOSSearch_2
            this.btnRodoOSSearch_2.Location = new System.Drawing.Point(391, 51);
            this.btnRodoOSSearch_2.Name = "btnRodoOSSearch_2";
            this.btnRodoOSSearch_2.Size = new System.Drawing.Size(61, 24);
            this.btnRodoOSSearch_2.TabIndex=4;
            this.btnRodoOSSearch_2.Text = "Procurar";
            this.btnRodoOSSearch_2.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel181
            this.ultraLabel181.AutoSize = true;
            this.ultraLabel181.Location = new System.Drawing.Point(11, 56);
            this.ultraLabel181.Name = "ultraLabel181";
            this.ultraLabel181.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel181.TabIndex=60;
            this.ultraLabel181.Text = "Formulário 2ª via:";
            // 
            // txtRoadOS
            appearance146.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance146.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtRoadOS.Appearance = appearance146;
            this.txtRoadOS.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtRoadOS.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.txtRoadOS.Location = new System.Drawing.Point(115, 24);
            this.txtRoadOS.Name = "txtRoadOS";
            this.txtRoadOS.ReadOnly = true;
            this.txtRoadOS.Size = new System.Drawing.Size(269, 21);
            this.txtRoadOS.TabIndex=1;
            this.txtRoadOS.TabStop = false;
            this.txtRoadOS.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnRodoOSSearch
            this.btnRodoOSSearch.Location = new System.Drawing.Point(391, 22);
            this.btnRodoOSSearch.Name = "btnRodoOSSearch";
            this.btnRodoOSSearch.Size = new System.Drawing.Size(61, 24);
            this.btnRodoOSSearch.TabIndex=2;
            this.btnRodoOSSearch.Text = "Procurar";
            this.btnRodoOSSearch.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel182
            this.ultraLabel182.AutoSize = true;
            this.ultraLabel182.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel182.Name = "ultraLabel182";
            this.ultraLabel182.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel182.TabIndex=49;
            this.ultraLabel182.Text = "Formulário 1ª via:";
            // 
            // ultraExplorerBarRodoviario300
            this.ultraExplorerBarRodoviario300.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem98.Checked = true;
            ultraExplorerBarItem98.Key = "roadOS.dataentry";
            appearance101.Image = ((object)(resources.GetObject("appearance32.Image")));
            appearance101.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Header;
            ultraExplorerBarItem98.Settings.AppearancesLarge.Appearance = appearance101;
            appearance104.Image = ((object)(resources.GetObject("appearance33.Image")));
            ultraExplorerBarItem98.Settings.AppearancesSmall.Appearance = appearance104;
            ultraExplorerBarItem98.Text = "Rodoviário";
            ultraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem98});
            ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup1.Text = "";
            this.ultraExplorerBarRodoviario300.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1});
            this.ultraExplorerBarRodoviario300.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBarRodoviario300.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlPanel;
            this.ultraExplorerBarRodoviario300.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.VisualStudio2008;
            this.ultraExplorerBarRodoviario300.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBarRodoviario300.Name = "ultraExplorerBarRodoviario300";
            this.ultraExplorerBarRodoviario300.Size = new System.Drawing.Size(199, 370);
            this.ultraExplorerBarRodoviario300.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
            this.ultraExplorerBarRodoviario300.TabIndex=0;
            this.ultraExplorerBarRodoviario300.ItemCheckStateChanging += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangingEventHandler(this.ultraExplorerBarRodoviario300_ItemCheckStateChanging);
            // 
            // ultraTabControl1
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.tabRodoviario300);
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.ShowButtonSeparators = true;
            this.ultraTabControl1.Size = new System.Drawing.Size(707, 396);
            this.ultraTabControl1.TabIndex=0;
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "Configurações gerais";
            ultraTab98.TabPage = this.tabRodoviario300;
            ultraTab98.Text = "Rodoviário";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab98});
            // 
            // ultraTabSharedControlsPage1
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(703, 370);
            // 
            // btnClose
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(534, 406);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(61, 23);
            this.btnClose.TabIndex=2;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.Location = new System.Drawing.Point(601, 406);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(61, 23);
            this.btnSave.TabIndex=1;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ultraTabSharedControlsPage2
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(609, 254);
            // 
            // ultraTabPageControl5
            this.ultraTabPageControl5.Controls.Add(this.panel5);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(609, 254);
            // 
            // panel5
            this.panel5.Controls.Add(this.ultraLabel20);
            this.panel5.Controls.Add(this.ultraTextEditor1);
            this.panel5.Controls.Add(this.ultraLabel24);
            this.panel5.Controls.Add(this.ultraTextEditor2);
            this.panel5.Controls.Add(this.ultraGroupBox7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(609, 254);
            this.panel5.TabIndex=61;
            // 
            // ultraLabel20
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel20.TabIndex=65;
            this.ultraLabel20.Text = "Id:";
            // 
            // ultraTextEditor1
            appearance133.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor1.Appearance = appearance133;
            this.ultraTextEditor1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor1.Location = new System.Drawing.Point(65, 9);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.ReadOnly = true;
            this.ultraTextEditor1.Size = new System.Drawing.Size(75, 21);
            this.ultraTextEditor1.TabIndex=64;
            // 
            // ultraLabel24
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(11, 39);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel24.TabIndex=63;
            this.ultraLabel24.Text = "Nome:";
            // 
            // ultraTextEditor2
            appearance136.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraTextEditor2.Appearance = appearance136;
            this.ultraTextEditor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraTextEditor2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor2.Location = new System.Drawing.Point(65, 36);
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraTextEditor2.Size = new System.Drawing.Size(272, 21);
            this.ultraTextEditor2.TabIndex=62;
            // 
            // ultraGroupBox7
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox7.Controls.Add(this.toolStrip2);
            this.ultraGroupBox7.Controls.Add(this.ultraGrid1);
            this.ultraGroupBox7.Location = new System.Drawing.Point(9, 63);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(585, 185);
            this.ultraGroupBox7.TabIndex=61;
            this.ultraGroupBox7.Text = "Campos Automáticos:";
            // 
            // toolStrip2
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip2.Location = new System.Drawing.Point(1, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(583, 25);
            this.toolStrip2.TabIndex=4;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton1
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Adicionar formulário";
            this.toolStripButton1.ToolTipText = "Adicionar";
            // 
            // toolStripButton2
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Remover";
            // 
            // ultraGrid1
            this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGrid1.DataMember = "dtAutomaticFields";
            this.ultraGrid1.DataSource = this.dataSet1;
            appearance137.Image = ((object)(resources.GetObject("appearance74.Image")));
            this.ultraGrid1.DisplayLayout.AddNewBox.ButtonAppearance = appearance137;
            this.ultraGrid1.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ultraGrid1.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ultraGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGrid1.Location = new System.Drawing.Point(1, 44);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(580, 137);
            this.ultraGrid1.TabIndex=1;
            this.ultraGrid1.Text = "ultraGrid1";
            // 
            // ultraTabPageControl6
            this.ultraTabPageControl6.Controls.Add(this.panel6);
            this.ultraTabPageControl6.Controls.Add(this.ultraExplorerBar4);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(609, 254);
            // 
            // panel6
            this.panel6.Controls.Add(this.ultraGroupBox9);
            this.panel6.Controls.Add(this.ultraGroupBox12);
            this.panel6.Controls.Add(this.ultraGroupBox16);
            this.panel6.Controls.Add(this.ultraGroupBox18);
            this.panel6.Controls.Add(this.ultraGroupBox20);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(115, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(494, 254);
            this.panel6.TabIndex=1;
            // 
            // ultraGroupBox9
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox9.Controls.Add(this.ultraGroupBox11);
            this.ultraGroupBox9.Controls.Add(this.ultraTextEditor3);
            this.ultraGroupBox9.Controls.Add(this.ultraButton1);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel31);
            this.ultraGroupBox9.Controls.Add(this.ultraTextEditor4);
            this.ultraGroupBox9.Controls.Add(this.ultraButton2);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel32);
            this.ultraGroupBox9.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox9.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox9.TabIndex=2;
            this.ultraGroupBox9.Text = "Carga perigosa";
            // 
            // ultraGroupBox11
            this.ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox11.Controls.Add(this.ultraLabel29);
            this.ultraGroupBox11.Controls.Add(this.ultraNumericEditor1);
            this.ultraGroupBox11.Controls.Add(this.ultraLabel30);
            this.ultraGroupBox11.Controls.Add(this.ultraNumericEditor2);
            this.ultraGroupBox11.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox11.TabIndex=5;
            this.ultraGroupBox11.Text = "Número de documentos originários";
            // 
            // ultraLabel29
            this.ultraLabel29.AutoSize = true;
            this.ultraLabel29.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel29.Name = "ultraLabel29";
            this.ultraLabel29.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel29.TabIndex=52;
            this.ultraLabel29.Text = "2ª via:";
            // 
            // ultraNumericEditor1
            appearance155.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.Appearance = appearance155;
            this.ultraNumericEditor1.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor1.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor1.MaskInput = "nnn";
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.Nullable = true;
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor1.TabIndex=2;
            // 
            // ultraLabel30
            this.ultraLabel30.AutoSize = true;
            this.ultraLabel30.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel30.Name = "ultraLabel30";
            this.ultraLabel30.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel30.TabIndex=50;
            this.ultraLabel30.Text = "1ª via:";
            // 
            // ultraNumericEditor2
            appearance156.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor2.Appearance = appearance156;
            this.ultraNumericEditor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor2.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor2.MaskInput = "nnn";
            this.ultraNumericEditor2.Name = "ultraNumericEditor2";
            this.ultraNumericEditor2.Nullable = true;
            this.ultraNumericEditor2.PromptChar = ' ';
            this.ultraNumericEditor2.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor2.TabIndex=1;
            // 
            // ultraTextEditor3
            appearance163.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance163.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor3.Appearance = appearance163;
            this.ultraTextEditor3.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor3.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor3.Name = "ultraTextEditor3";
            this.ultraTextEditor3.ReadOnly = true;
            this.ultraTextEditor3.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor3.TabIndex=3;
            this.ultraTextEditor3.TabStop = false;
            // 
            // ultraButton1
            this.ultraButton1.Location = new System.Drawing.Point(375, 51);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(67, 24);
            this.ultraButton1.TabIndex=4;
            this.ultraButton1.Text = "Procurar";
            // 
            // ultraLabel31
            this.ultraLabel31.AutoSize = true;
            this.ultraLabel31.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel31.Name = "ultraLabel31";
            this.ultraLabel31.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel31.TabIndex=60;
            this.ultraLabel31.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor4
            appearance166.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance166.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor4.Appearance = appearance166;
            this.ultraTextEditor4.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor4.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor4.Name = "ultraTextEditor4";
            this.ultraTextEditor4.ReadOnly = true;
            this.ultraTextEditor4.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor4.TabIndex=1;
            this.ultraTextEditor4.TabStop = false;
            // 
            // ultraButton2
            this.ultraButton2.Location = new System.Drawing.Point(375, 22);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(67, 24);
            this.ultraButton2.TabIndex=2;
            this.ultraButton2.Text = "Procurar";
            // 
            // ultraLabel32
            this.ultraLabel32.AutoSize = true;
            this.ultraLabel32.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel32.Name = "ultraLabel32";
            this.ultraLabel32.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel32.TabIndex=49;
            this.ultraLabel32.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox12
            this.ultraGroupBox12.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox12.Controls.Add(this.ultraGroupBox14);
            this.ultraGroupBox12.Controls.Add(this.ultraTextEditor5);
            this.ultraGroupBox12.Controls.Add(this.ultraButton3);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel39);
            this.ultraGroupBox12.Controls.Add(this.ultraTextEditor6);
            this.ultraGroupBox12.Controls.Add(this.ultraButton4);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel40);
            this.ultraGroupBox12.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox12.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox12.TabIndex=67;
            this.ultraGroupBox12.Text = "Carga fracionada";
            // 
            // ultraGroupBox14
            this.ultraGroupBox14.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox14.Controls.Add(this.ultraLabel33);
            this.ultraGroupBox14.Controls.Add(this.ultraNumericEditor3);
            this.ultraGroupBox14.Controls.Add(this.ultraLabel35);
            this.ultraGroupBox14.Controls.Add(this.ultraNumericEditor4);
            this.ultraGroupBox14.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox14.Name = "ultraGroupBox14";
            this.ultraGroupBox14.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox14.TabIndex=63;
            this.ultraGroupBox14.Text = "Número de documentos originários";
            // 
            // ultraLabel33
            this.ultraLabel33.AutoSize = true;
            this.ultraLabel33.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel33.Name = "ultraLabel33";
            this.ultraLabel33.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel33.TabIndex=52;
            this.ultraLabel33.Text = "2ª via:";
            // 
            // ultraNumericEditor3
            appearance170.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor3.Appearance = appearance170;
            this.ultraNumericEditor3.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor3.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor3.MaskInput = "nnn";
            this.ultraNumericEditor3.Name = "ultraNumericEditor3";
            this.ultraNumericEditor3.Nullable = true;
            this.ultraNumericEditor3.PromptChar = ' ';
            this.ultraNumericEditor3.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor3.TabIndex=51;
            // 
            // ultraLabel35
            this.ultraLabel35.AutoSize = true;
            this.ultraLabel35.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel35.Name = "ultraLabel35";
            this.ultraLabel35.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel35.TabIndex=50;
            this.ultraLabel35.Text = "1ª via:";
            // 
            // ultraNumericEditor4
            appearance193.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor4.Appearance = appearance193;
            this.ultraNumericEditor4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor4.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor4.MaskInput = "nnn";
            this.ultraNumericEditor4.Name = "ultraNumericEditor4";
            this.ultraNumericEditor4.Nullable = true;
            this.ultraNumericEditor4.PromptChar = ' ';
            this.ultraNumericEditor4.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor4.TabIndex=2;
            // 
            // ultraTextEditor5
            appearance196.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance196.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor5.Appearance = appearance196;
            this.ultraTextEditor5.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor5.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor5.Name = "ultraTextEditor5";
            this.ultraTextEditor5.ReadOnly = true;
            this.ultraTextEditor5.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor5.TabIndex=62;
            this.ultraTextEditor5.TabStop = false;
            // 
            // ultraButton3
            this.ultraButton3.Location = new System.Drawing.Point(375, 51);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(67, 24);
            this.ultraButton3.TabIndex=61;
            this.ultraButton3.Text = "Procurar";
            // 
            // ultraLabel39
            this.ultraLabel39.AutoSize = true;
            this.ultraLabel39.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel39.Name = "ultraLabel39";
            this.ultraLabel39.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel39.TabIndex=60;
            this.ultraLabel39.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor6
            appearance209.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance209.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor6.Appearance = appearance209;
            this.ultraTextEditor6.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor6.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor6.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor6.Name = "ultraTextEditor6";
            this.ultraTextEditor6.ReadOnly = true;
            this.ultraTextEditor6.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor6.TabIndex=51;
            this.ultraTextEditor6.TabStop = false;
            // 
            // ultraButton4
            this.ultraButton4.Location = new System.Drawing.Point(375, 22);
            this.ultraButton4.Name = "ultraButton4";
            this.ultraButton4.Size = new System.Drawing.Size(67, 24);
            this.ultraButton4.TabIndex=50;
            this.ultraButton4.Text = "Procurar";
            // 
            // ultraLabel40
            this.ultraLabel40.AutoSize = true;
            this.ultraLabel40.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel40.Name = "ultraLabel40";
            this.ultraLabel40.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel40.TabIndex=49;
            this.ultraLabel40.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox16
            this.ultraGroupBox16.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox16.Controls.Add(this.ultraGroupBox17);
            this.ultraGroupBox16.Controls.Add(this.ultraTextEditor7);
            this.ultraGroupBox16.Controls.Add(this.ultraButton5);
            this.ultraGroupBox16.Controls.Add(this.ultraLabel43);
            this.ultraGroupBox16.Controls.Add(this.ultraTextEditor8);
            this.ultraGroupBox16.Controls.Add(this.ultraButton6);
            this.ultraGroupBox16.Controls.Add(this.ultraLabel44);
            this.ultraGroupBox16.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox16.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox16.Name = "ultraGroupBox16";
            this.ultraGroupBox16.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox16.TabIndex=66;
            this.ultraGroupBox16.Text = "Carga fechada";
            // 
            // ultraGroupBox17
            this.ultraGroupBox17.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox17.Controls.Add(this.ultraLabel41);
            this.ultraGroupBox17.Controls.Add(this.ultraNumericEditor5);
            this.ultraGroupBox17.Controls.Add(this.ultraLabel42);
            this.ultraGroupBox17.Controls.Add(this.ultraNumericEditor6);
            this.ultraGroupBox17.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox17.Name = "ultraGroupBox17";
            this.ultraGroupBox17.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox17.TabIndex=63;
            this.ultraGroupBox17.Text = "Número de documentos originários";
            // 
            // ultraLabel41
            this.ultraLabel41.AutoSize = true;
            this.ultraLabel41.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel41.Name = "ultraLabel41";
            this.ultraLabel41.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel41.TabIndex=52;
            this.ultraLabel41.Text = "2ª via:";
            // 
            // ultraNumericEditor5
            appearance210.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor5.Appearance = appearance210;
            this.ultraNumericEditor5.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor5.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor5.MaskInput = "nnn";
            this.ultraNumericEditor5.Name = "ultraNumericEditor5";
            this.ultraNumericEditor5.Nullable = true;
            this.ultraNumericEditor5.PromptChar = ' ';
            this.ultraNumericEditor5.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor5.TabIndex=51;
            // 
            // ultraLabel42
            this.ultraLabel42.AutoSize = true;
            this.ultraLabel42.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel42.Name = "ultraLabel42";
            this.ultraLabel42.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel42.TabIndex=50;
            this.ultraLabel42.Text = "1ª via:";
            // 
            // ultraNumericEditor6
            appearance211.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor6.Appearance = appearance211;
            this.ultraNumericEditor6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor6.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor6.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor6.MaskInput = "nnn";
            this.ultraNumericEditor6.Name = "ultraNumericEditor6";
            this.ultraNumericEditor6.Nullable = true;
            this.ultraNumericEditor6.PromptChar = ' ';
            this.ultraNumericEditor6.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor6.TabIndex=2;
            // 
            // ultraTextEditor7
            appearance212.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance212.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor7.Appearance = appearance212;
            this.ultraTextEditor7.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor7.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor7.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor7.Name = "ultraTextEditor7";
            this.ultraTextEditor7.ReadOnly = true;
            this.ultraTextEditor7.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor7.TabIndex=62;
            this.ultraTextEditor7.TabStop = false;
            // 
            // ultraButton5
            this.ultraButton5.Location = new System.Drawing.Point(375, 51);
            this.ultraButton5.Name = "ultraButton5";
            this.ultraButton5.Size = new System.Drawing.Size(67, 24);
            this.ultraButton5.TabIndex=61;
            this.ultraButton5.Text = "Procurar";
            // 
            // ultraLabel43
            this.ultraLabel43.AutoSize = true;
            this.ultraLabel43.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel43.Name = "ultraLabel43";
            this.ultraLabel43.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel43.TabIndex=60;
            this.ultraLabel43.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor8
            appearance213.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance213.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor8.Appearance = appearance213;
            this.ultraTextEditor8.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor8.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor8.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor8.Name = "ultraTextEditor8";
            this.ultraTextEditor8.ReadOnly = true;
            this.ultraTextEditor8.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor8.TabIndex=51;
            this.ultraTextEditor8.TabStop = false;
            // 
            // ultraButton6
            this.ultraButton6.Location = new System.Drawing.Point(375, 22);
            this.ultraButton6.Name = "ultraButton6";
            this.ultraButton6.Size = new System.Drawing.Size(67, 24);
            this.ultraButton6.TabIndex=50;
            this.ultraButton6.Text = "Procurar";
            // 
            // ultraLabel44
            this.ultraLabel44.AutoSize = true;
            this.ultraLabel44.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel44.Name = "ultraLabel44";
            this.ultraLabel44.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel44.TabIndex=49;
            this.ultraLabel44.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox18
            this.ultraGroupBox18.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox18.Controls.Add(this.ultraGroupBox19);
            this.ultraGroupBox18.Controls.Add(this.ultraTextEditor9);
            this.ultraGroupBox18.Controls.Add(this.ultraButton7);
            this.ultraGroupBox18.Controls.Add(this.ultraLabel47);
            this.ultraGroupBox18.Controls.Add(this.ultraTextEditor10);
            this.ultraGroupBox18.Controls.Add(this.ultraButton8);
            this.ultraGroupBox18.Controls.Add(this.ultraLabel48);
            this.ultraGroupBox18.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox18.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox18.Name = "ultraGroupBox18";
            this.ultraGroupBox18.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox18.TabIndex=68;
            this.ultraGroupBox18.Text = "Veículos novos";
            // 
            // ultraGroupBox19
            this.ultraGroupBox19.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox19.Controls.Add(this.ultraLabel45);
            this.ultraGroupBox19.Controls.Add(this.ultraNumericEditor7);
            this.ultraGroupBox19.Controls.Add(this.ultraLabel46);
            this.ultraGroupBox19.Controls.Add(this.ultraNumericEditor8);
            this.ultraGroupBox19.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox19.Name = "ultraGroupBox19";
            this.ultraGroupBox19.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox19.TabIndex=63;
            this.ultraGroupBox19.Text = "Número de documentos originários";
            // 
            // ultraLabel45
            this.ultraLabel45.AutoSize = true;
            this.ultraLabel45.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel45.Name = "ultraLabel45";
            this.ultraLabel45.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel45.TabIndex=52;
            this.ultraLabel45.Text = "2ª via:";
            // 
            // ultraNumericEditor7
            appearance214.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor7.Appearance = appearance214;
            this.ultraNumericEditor7.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor7.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor7.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor7.MaskInput = "nnn";
            this.ultraNumericEditor7.Name = "ultraNumericEditor7";
            this.ultraNumericEditor7.PromptChar = ' ';
            this.ultraNumericEditor7.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor7.TabIndex=51;
            // 
            // ultraLabel46
            this.ultraLabel46.AutoSize = true;
            this.ultraLabel46.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel46.Name = "ultraLabel46";
            this.ultraLabel46.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel46.TabIndex=50;
            this.ultraLabel46.Text = "1ª via:";
            // 
            // ultraNumericEditor8
            appearance220.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor8.Appearance = appearance220;
            this.ultraNumericEditor8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor8.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor8.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor8.MaskInput = "nnn";
            this.ultraNumericEditor8.Name = "ultraNumericEditor8";
            this.ultraNumericEditor8.PromptChar = ' ';
            this.ultraNumericEditor8.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor8.TabIndex=2;
            // 
            // ultraTextEditor9
            appearance221.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance221.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor9.Appearance = appearance221;
            this.ultraTextEditor9.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor9.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor9.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor9.Name = "ultraTextEditor9";
            this.ultraTextEditor9.ReadOnly = true;
            this.ultraTextEditor9.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor9.TabIndex=62;
            this.ultraTextEditor9.TabStop = false;
            // 
            // ultraButton7
            this.ultraButton7.Location = new System.Drawing.Point(375, 51);
            this.ultraButton7.Name = "ultraButton7";
            this.ultraButton7.Size = new System.Drawing.Size(67, 24);
            this.ultraButton7.TabIndex=61;
            this.ultraButton7.Text = "Procurar";
            // 
            // ultraLabel47
            this.ultraLabel47.AutoSize = true;
            this.ultraLabel47.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel47.Name = "ultraLabel47";
            this.ultraLabel47.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel47.TabIndex=60;
            this.ultraLabel47.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor10
            appearance222.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance222.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor10.Appearance = appearance222;
            this.ultraTextEditor10.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor10.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor10.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor10.Name = "ultraTextEditor10";
            this.ultraTextEditor10.ReadOnly = true;
            this.ultraTextEditor10.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor10.TabIndex=51;
            this.ultraTextEditor10.TabStop = false;
            // 
            // ultraButton8
            this.ultraButton8.Location = new System.Drawing.Point(375, 22);
            this.ultraButton8.Name = "ultraButton8";
            this.ultraButton8.Size = new System.Drawing.Size(67, 24);
            this.ultraButton8.TabIndex=50;
            this.ultraButton8.Text = "Procurar";
            // 
            // ultraLabel48
            this.ultraLabel48.AutoSize = true;
            this.ultraLabel48.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel48.Name = "ultraLabel48";
            this.ultraLabel48.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel48.TabIndex=49;
            this.ultraLabel48.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox20
            this.ultraGroupBox20.Controls.Add(this.ultraNumericEditor9);
            this.ultraGroupBox20.Controls.Add(this.ultraLabel49);
            this.ultraGroupBox20.Controls.Add(this.ultraTextEditor11);
            this.ultraGroupBox20.Controls.Add(this.ultraButton9);
            this.ultraGroupBox20.Controls.Add(this.ultraLabel50);
            this.ultraGroupBox20.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox20.Location = new System.Drawing.Point(12, 16);
            this.ultraGroupBox20.Name = "ultraGroupBox20";
            this.ultraGroupBox20.Size = new System.Drawing.Size(463, 81);
            this.ultraGroupBox20.TabIndex=1;
            this.ultraGroupBox20.Text = "Configurações padrão";
            // 
            // ultraNumericEditor9
            appearance225.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor9.Appearance = appearance225;
            this.ultraNumericEditor9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor9.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor9.Location = new System.Drawing.Point(113, 51);
            this.ultraNumericEditor9.MaskInput = "nnn";
            this.ultraNumericEditor9.Name = "ultraNumericEditor9";
            this.ultraNumericEditor9.Nullable = true;
            this.ultraNumericEditor9.PromptChar = ' ';
            this.ultraNumericEditor9.Size = new System.Drawing.Size(112, 21);
            this.ultraNumericEditor9.TabIndex=3;
            // 
            // ultraLabel49
            this.ultraLabel49.AutoSize = true;
            this.ultraLabel49.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel49.Name = "ultraLabel49";
            this.ultraLabel49.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel49.TabIndex=56;
            this.ultraLabel49.Text = "N. Doc. Originários";
            // 
            // ultraTextEditor11
            appearance230.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance230.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor11.Appearance = appearance230;
            this.ultraTextEditor11.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor11.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor11.Location = new System.Drawing.Point(112, 20);
            this.ultraTextEditor11.Name = "ultraTextEditor11";
            this.ultraTextEditor11.ReadOnly = true;
            this.ultraTextEditor11.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor11.TabIndex=1;
            this.ultraTextEditor11.TabStop = false;
            // 
            // ultraButton9
            this.ultraButton9.Location = new System.Drawing.Point(391, 18);
            this.ultraButton9.Name = "ultraButton9";
            this.ultraButton9.Size = new System.Drawing.Size(61, 24);
            this.ultraButton9.TabIndex=2;
            this.ultraButton9.Text = "Procurar";
            // 
            // ultraLabel50
            this.ultraLabel50.AutoSize = true;
            this.ultraLabel50.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel50.Name = "ultraLabel50";
            this.ultraLabel50.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel50.TabIndex=49;
            this.ultraLabel50.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar4
            this.ultraExplorerBar4.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem99.Checked = true;
            ultraExplorerBarItem99.Key = "fractionedBurden.dataentry";
            appearance215.Image = ((object)(resources.GetObject("appearance93.Image")));
            appearance215.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Header;
            ultraExplorerBarItem99.Settings.AppearancesLarge.Appearance = appearance215;
            appearance216.Image = ((object)(resources.GetObject("appearance94.Image")));
            ultraExplorerBarItem99.Settings.AppearancesSmall.Appearance = appearance216;
            ultraExplorerBarItem99.Text = "Carga fracionada";
            ultraExplorerBarItem100.Key = "closedBurden.dataentry";
            appearance217.Image = ((object)(resources.GetObject("appearance95.Image")));
            ultraExplorerBarItem100.Settings.AppearancesLarge.Appearance = appearance217;
            ultraExplorerBarItem100.Text = "Carga fechada";
            ultraExplorerBarItem101.Key = "dangerousBurden.dataentry";
            appearance218.Image = ((object)(resources.GetObject("appearance96.Image")));
            ultraExplorerBarItem101.Settings.AppearancesLarge.Appearance = appearance218;
            ultraExplorerBarItem101.Text = "Carga perigosa";
            ultraExplorerBarItem102.Key = "newVehicles.dataentry";
            appearance219.Image = ((object)(resources.GetObject("appearance97.Image")));
            ultraExplorerBarItem102.Settings.AppearancesLarge.Appearance = appearance219;
            ultraExplorerBarItem102.Text = "Veículos novos";
            ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem99,
            ultraExplorerBarItem100,
            ultraExplorerBarItem101,
            ultraExplorerBarItem102});
            ultraExplorerBarGroup2.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup2.Text = "";
            this.ultraExplorerBar4.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup2});
            this.ultraExplorerBar4.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar4.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlPanel;
            this.ultraExplorerBar4.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.VisualStudio2008;
            this.ultraExplorerBar4.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar4.Name = "ultraExplorerBar4";
            this.ultraExplorerBar4.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar4.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
            this.ultraExplorerBar4.TabIndex=65;
            // 
            // ultraTabPageControl7
            this.ultraTabPageControl7.Controls.Add(this.panel7);
            this.ultraTabPageControl7.Controls.Add(this.ultraExplorerBar5);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(609, 254);
            // 
            // panel7
            this.panel7.Controls.Add(this.ultraGroupBox21);
            this.panel7.Controls.Add(this.ultraGroupBox22);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(115, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(494, 254);
            this.panel7.TabIndex=1;
            // 
            // ultraGroupBox21
            this.ultraGroupBox21.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox21.Controls.Add(this.ultraLabel51);
            this.ultraGroupBox21.Controls.Add(this.ultraNumericEditor10);
            this.ultraGroupBox21.Controls.Add(this.ultraTextEditor12);
            this.ultraGroupBox21.Controls.Add(this.ultraLabel52);
            this.ultraGroupBox21.Controls.Add(this.ultraNumericEditor11);
            this.ultraGroupBox21.Controls.Add(this.ultraButton10);
            this.ultraGroupBox21.Controls.Add(this.ultraLabel53);
            this.ultraGroupBox21.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox21.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox21.Name = "ultraGroupBox21";
            this.ultraGroupBox21.Size = new System.Drawing.Size(463, 119);
            this.ultraGroupBox21.TabIndex=2;
            this.ultraGroupBox21.Text = "Ferroviário";
            // 
            // ultraLabel51
            this.ultraLabel51.AutoSize = true;
            this.ultraLabel51.Location = new System.Drawing.Point(231, 59);
            this.ultraLabel51.Name = "ultraLabel51";
            this.ultraLabel51.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel51.TabIndex=50;
            this.ultraLabel51.Text = "Número Vagões:";
            // 
            // ultraNumericEditor10
            appearance231.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor10.Appearance = appearance231;
            this.ultraNumericEditor10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor10.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor10.Location = new System.Drawing.Point(323, 55);
            this.ultraNumericEditor10.MaskInput = "nnn";
            this.ultraNumericEditor10.Name = "ultraNumericEditor10";
            this.ultraNumericEditor10.Nullable = true;
            this.ultraNumericEditor10.PromptChar = ' ';
            this.ultraNumericEditor10.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor10.TabIndex=4;
            // 
            // ultraTextEditor12
            appearance232.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance232.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor12.Appearance = appearance232;
            this.ultraTextEditor12.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor12.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor12.Location = new System.Drawing.Point(112, 24);
            this.ultraTextEditor12.Name = "ultraTextEditor12";
            this.ultraTextEditor12.ReadOnly = true;
            this.ultraTextEditor12.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor12.TabIndex=1;
            this.ultraTextEditor12.TabStop = false;
            // 
            // ultraLabel52
            this.ultraLabel52.AutoSize = true;
            this.ultraLabel52.Location = new System.Drawing.Point(6, 59);
            this.ultraLabel52.Name = "ultraLabel52";
            this.ultraLabel52.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel52.TabIndex=50;
            this.ultraLabel52.Text = "N. Doc. Originários:";
            // 
            // ultraNumericEditor11
            appearance223.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor11.Appearance = appearance223;
            this.ultraNumericEditor11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor11.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor11.Location = new System.Drawing.Point(112, 55);
            this.ultraNumericEditor11.MaskInput = "nnn";
            this.ultraNumericEditor11.Name = "ultraNumericEditor11";
            this.ultraNumericEditor11.Nullable = true;
            this.ultraNumericEditor11.PromptChar = ' ';
            this.ultraNumericEditor11.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor11.TabIndex=3;
            // 
            // ultraButton10
            this.ultraButton10.Location = new System.Drawing.Point(391, 22);
            this.ultraButton10.Name = "ultraButton10";
            this.ultraButton10.Size = new System.Drawing.Size(61, 24);
            this.ultraButton10.TabIndex=2;
            this.ultraButton10.Text = "Procurar";
            // 
            // ultraLabel53
            this.ultraLabel53.AutoSize = true;
            this.ultraLabel53.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel53.Name = "ultraLabel53";
            this.ultraLabel53.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel53.TabIndex=49;
            this.ultraLabel53.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox22
            this.ultraGroupBox22.Controls.Add(this.ultraLabel54);
            this.ultraGroupBox22.Controls.Add(this.ultraNumericEditor12);
            this.ultraGroupBox22.Controls.Add(this.ultraNumericEditor13);
            this.ultraGroupBox22.Controls.Add(this.ultraLabel55);
            this.ultraGroupBox22.Controls.Add(this.ultraTextEditor13);
            this.ultraGroupBox22.Controls.Add(this.ultraButton11);
            this.ultraGroupBox22.Controls.Add(this.ultraLabel56);
            this.ultraGroupBox22.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox22.Location = new System.Drawing.Point(12, 16);
            this.ultraGroupBox22.Name = "ultraGroupBox22";
            this.ultraGroupBox22.Size = new System.Drawing.Size(463, 81);
            this.ultraGroupBox22.TabIndex=1;
            this.ultraGroupBox22.Text = "Configurações padrão";
            // 
            // ultraLabel54
            this.ultraLabel54.AutoSize = true;
            this.ultraLabel54.Location = new System.Drawing.Point(231, 55);
            this.ultraLabel54.Name = "ultraLabel54";
            this.ultraLabel54.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel54.TabIndex=52;
            this.ultraLabel54.Text = "Número Vagões:";
            // 
            // ultraNumericEditor12
            appearance224.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor12.Appearance = appearance224;
            this.ultraNumericEditor12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor12.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor12.Location = new System.Drawing.Point(113, 51);
            this.ultraNumericEditor12.MaskInput = "nnn";
            this.ultraNumericEditor12.Name = "ultraNumericEditor12";
            this.ultraNumericEditor12.Nullable = true;
            this.ultraNumericEditor12.PromptChar = ' ';
            this.ultraNumericEditor12.Size = new System.Drawing.Size(112, 21);
            this.ultraNumericEditor12.TabIndex=3;
            // 
            // ultraNumericEditor13
            appearance229.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor13.Appearance = appearance229;
            this.ultraNumericEditor13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor13.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor13.Location = new System.Drawing.Point(323, 51);
            this.ultraNumericEditor13.MaskInput = "nnn";
            this.ultraNumericEditor13.Name = "ultraNumericEditor13";
            this.ultraNumericEditor13.Nullable = true;
            this.ultraNumericEditor13.PromptChar = ' ';
            this.ultraNumericEditor13.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor13.TabIndex=4;
            // 
            // ultraLabel55
            this.ultraLabel55.AutoSize = true;
            this.ultraLabel55.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel55.Name = "ultraLabel55";
            this.ultraLabel55.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel55.TabIndex=56;
            this.ultraLabel55.Text = "N. Doc. Originários:";
            // 
            // ultraTextEditor13
            appearance237.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance237.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor13.Appearance = appearance237;
            this.ultraTextEditor13.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor13.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor13.Location = new System.Drawing.Point(112, 20);
            this.ultraTextEditor13.Name = "ultraTextEditor13";
            this.ultraTextEditor13.ReadOnly = true;
            this.ultraTextEditor13.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor13.TabIndex=1;
            this.ultraTextEditor13.TabStop = false;
            // 
            // ultraButton11
            this.ultraButton11.Location = new System.Drawing.Point(391, 18);
            this.ultraButton11.Name = "ultraButton11";
            this.ultraButton11.Size = new System.Drawing.Size(61, 24);
            this.ultraButton11.TabIndex=2;
            this.ultraButton11.Text = "Procurar";
            // 
            // ultraLabel56
            this.ultraLabel56.AutoSize = true;
            this.ultraLabel56.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel56.Name = "ultraLabel56";
            this.ultraLabel56.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel56.TabIndex=49;
            this.ultraLabel56.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar5
            this.ultraExplorerBar5.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem103.Checked = true;
            ultraExplorerBarItem103.Key = "fractionedBurden.dataentry";
            appearance226.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.modelo3;
            appearance226.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Header;
            ultraExplorerBarItem103.Settings.AppearancesLarge.Appearance = appearance226;
            appearance227.Image = ((object)(resources.GetObject("appearance105.Image")));
            ultraExplorerBarItem103.Settings.AppearancesSmall.Appearance = appearance227;
            ultraExplorerBarItem103.Text = "Ferroviário";
            ultraExplorerBarGroup3.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem103});
            ultraExplorerBarGroup3.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup3.Text = "";
            this.ultraExplorerBar5.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup3});
            this.ultraExplorerBar5.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar5.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlPanel;
            this.ultraExplorerBar5.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.VisualStudio2008;
            this.ultraExplorerBar5.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar5.Name = "ultraExplorerBar5";
            this.ultraExplorerBar5.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar5.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
            this.ultraExplorerBar5.TabIndex=66;
            // 
            // ultraTabPageControl8
            this.ultraTabPageControl8.Controls.Add(this.panel8);
            this.ultraTabPageControl8.Controls.Add(this.ultraExplorerBar6);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(609, 254);
            // 
            // panel8
            this.panel8.Controls.Add(this.ultraGroupBox23);
            this.panel8.Controls.Add(this.ultraGroupBox24);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(115, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(494, 254);
            this.panel8.TabIndex=68;
            // 
            // ultraGroupBox23
            this.ultraGroupBox23.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox23.Controls.Add(this.ultraLabel57);
            this.ultraGroupBox23.Controls.Add(this.ultraNumericEditor14);
            this.ultraGroupBox23.Controls.Add(this.ultraTextEditor14);
            this.ultraGroupBox23.Controls.Add(this.ultraButton12);
            this.ultraGroupBox23.Controls.Add(this.ultraLabel58);
            this.ultraGroupBox23.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox23.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox23.Name = "ultraGroupBox23";
            this.ultraGroupBox23.Size = new System.Drawing.Size(452, 119);
            this.ultraGroupBox23.TabIndex=2;
            this.ultraGroupBox23.Text = "Dutoviário";
            // 
            // ultraLabel57
            this.ultraLabel57.AutoSize = true;
            this.ultraLabel57.Location = new System.Drawing.Point(9, 59);
            this.ultraLabel57.Name = "ultraLabel57";
            this.ultraLabel57.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel57.TabIndex=50;
            this.ultraLabel57.Text = "N. Doc. Originários:";
            // 
            // ultraNumericEditor14
            appearance238.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor14.Appearance = appearance238;
            this.ultraNumericEditor14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor14.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor14.Location = new System.Drawing.Point(113, 55);
            this.ultraNumericEditor14.MaskInput = "nnn";
            this.ultraNumericEditor14.Name = "ultraNumericEditor14";
            this.ultraNumericEditor14.Nullable = true;
            this.ultraNumericEditor14.PromptChar = ' ';
            this.ultraNumericEditor14.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor14.TabIndex=2;
            // 
            // ultraTextEditor14
            appearance240.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance240.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor14.Appearance = appearance240;
            this.ultraTextEditor14.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor14.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor14.Location = new System.Drawing.Point(113, 24);
            this.ultraTextEditor14.Name = "ultraTextEditor14";
            this.ultraTextEditor14.ReadOnly = true;
            this.ultraTextEditor14.Size = new System.Drawing.Size(272, 21);
            this.ultraTextEditor14.TabIndex=1;
            this.ultraTextEditor14.TabStop = false;
            // 
            // ultraButton12
            this.ultraButton12.Location = new System.Drawing.Point(391, 22);
            this.ultraButton12.Name = "ultraButton12";
            this.ultraButton12.Size = new System.Drawing.Size(61, 24);
            this.ultraButton12.TabIndex=1;
            this.ultraButton12.Text = "Procurar";
            // 
            // ultraLabel58
            this.ultraLabel58.AutoSize = true;
            this.ultraLabel58.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel58.Name = "ultraLabel58";
            this.ultraLabel58.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel58.TabIndex=49;
            this.ultraLabel58.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox24
            this.ultraGroupBox24.Controls.Add(this.ultraNumericEditor15);
            this.ultraGroupBox24.Controls.Add(this.ultraLabel59);
            this.ultraGroupBox24.Controls.Add(this.ultraTextEditor15);
            this.ultraGroupBox24.Controls.Add(this.ultraButton13);
            this.ultraGroupBox24.Controls.Add(this.ultraLabel60);
            this.ultraGroupBox24.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox24.Location = new System.Drawing.Point(12, 16);
            this.ultraGroupBox24.Name = "ultraGroupBox24";
            this.ultraGroupBox24.Size = new System.Drawing.Size(463, 81);
            this.ultraGroupBox24.TabIndex=1;
            this.ultraGroupBox24.Text = "Configurações padrão";
            // 
            // ultraNumericEditor15
            appearance241.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor15.Appearance = appearance241;
            this.ultraNumericEditor15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor15.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraNumericEditor15.Location = new System.Drawing.Point(112, 51);
            this.ultraNumericEditor15.MaskInput = "nnn";
            this.ultraNumericEditor15.Name = "ultraNumericEditor15";
            this.ultraNumericEditor15.Nullable = true;
            this.ultraNumericEditor15.PromptChar = ' ';
            this.ultraNumericEditor15.Size = new System.Drawing.Size(112, 21);
            this.ultraNumericEditor15.TabIndex=3;
            // 
            // ultraLabel59
            this.ultraLabel59.AutoSize = true;
            this.ultraLabel59.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel59.Name = "ultraLabel59";
            this.ultraLabel59.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel59.TabIndex=56;
            this.ultraLabel59.Text = "N. Doc. Originários:";
            // 
            // ultraTextEditor15
            appearance242.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance242.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor15.Appearance = appearance242;
            this.ultraTextEditor15.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor15.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ultraTextEditor15.Location = new System.Drawing.Point(112, 20);
            this.ultraTextEditor15.Name = "ultraTextEditor15";
            this.ultraTextEditor15.ReadOnly = true;
            this.ultraTextEditor15.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor15.TabIndex=1;
            this.ultraTextEditor15.TabStop = false;
            // 
            // ultraButton13
            this.ultraButton13.Location = new System.Drawing.Point(391, 18);
            this.ultraButton13.Name = "ultraButton13";
            this.ultraButton13.Size = new System.Drawing.Size(61, 24);
            this.ultraButton13.TabIndex=2;
            this.ultraButton13.Text = "Procurar";
            // 
            // ultraLabel60
            this.ultraLabel60.AutoSize = true;
            this.ultraLabel60.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel60.Name = "ultraLabel60";
            this.ultraLabel60.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel60.TabIndex=49;
            this.ultraLabel60.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar6
            this.ultraExplorerBar6.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem104.Checked = true;
            ultraExplorerBarItem104.Key = "fractionedBurden.dataentry";
            appearance233.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.dutoviário_icon;
            appearance233.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Header;
            ultraExplorerBarItem104.Settings.AppearancesLarge.Appearance = appearance233;
            appearance234.Image = ((object)(resources.GetObject("appearance111.Image")));
            ultraExplorerBarItem104.Settings.AppearancesSmall.Appearance = appearance234;
            ultraExplorerBarItem104.Text = "Dutoviário";
            ultraExplorerBarGroup4.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem104});
            ultraExplorerBarGroup4.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup4.Text = "";
            this.ultraExplorerBar6.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup4});
            this.ultraExplorerBar6.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar6.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlPanel;
            this.ultraExplorerBar6.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.VisualStudio2008;
            this.ultraExplorerBar6.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar6.Name = "ultraExplorerBar6";
            this.ultraExplorerBar6.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar6.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.VisualStudio2005Toolbox;
            this.ultraExplorerBar6.TabIndex=67;
            // 
            // CTeOSFormularyDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(705, 440);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CTeOSFormularyDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cadastro de formulários CT-e OS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CTeFormularyDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAutomaticFields)).EndInit();
            this.tabRodoviario300.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbBurden300)).EndInit();
            this.gbBurden300.ResumeLayout(false);
            this.gbBurden300.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox52)).EndInit();
            this.ultraGroupBox52.ResumeLayout(false);
            this.ultraGroupBox52.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOS_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOSDuplex_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOSDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigRodoOS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRoadOS_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRoadOS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBarRodoviario300)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl5.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
            this.ultraGroupBox7.ResumeLayout(false);
            this.ultraGroupBox7.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).EndInit();
            this.ultraGroupBox11.ResumeLayout(false);
            this.ultraGroupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).EndInit();
            this.ultraGroupBox12.ResumeLayout(false);
            this.ultraGroupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).EndInit();
            this.ultraGroupBox14.ResumeLayout(false);
            this.ultraGroupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox16)).EndInit();
            this.ultraGroupBox16.ResumeLayout(false);
            this.ultraGroupBox16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox17)).EndInit();
            this.ultraGroupBox17.ResumeLayout(false);
            this.ultraGroupBox17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox18)).EndInit();
            this.ultraGroupBox18.ResumeLayout(false);
            this.ultraGroupBox18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox19)).EndInit();
            this.ultraGroupBox19.ResumeLayout(false);
            this.ultraGroupBox19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox20)).EndInit();
            this.ultraGroupBox20.ResumeLayout(false);
            this.ultraGroupBox20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar4)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox21)).EndInit();
            this.ultraGroupBox21.ResumeLayout(false);
            this.ultraGroupBox21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox22)).EndInit();
            this.ultraGroupBox22.ResumeLayout(false);
            this.ultraGroupBox22.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar5)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox23)).EndInit();
            this.ultraGroupBox23.ResumeLayout(false);
            this.ultraGroupBox23.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox24)).EndInit();
            this.ultraGroupBox24.ResumeLayout(false);
            this.ultraGroupBox24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar6)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
