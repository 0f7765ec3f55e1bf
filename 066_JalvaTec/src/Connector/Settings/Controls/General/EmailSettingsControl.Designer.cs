using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.New.Business.Model;
using JalvaTec.eForms.Services.New.Business.Security;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.New.Business.Model;
using JalvaTec.eForms.VO.New.Business.Security;
using JalvaTec.Connector.Settings.Jobs;
using System;
using System.Collections.Generic;
using TORRELIO.eDoc.Sdk.Consulta;
using JalvaTec.eForms.Utilities.Security.Certificado;
using JalvaTec.eForms.Utilities.Security;

namespace JalvaTec.Connector.Settings.Controls.General
{
    partial class EmailSettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private global::Infragistics.Win.UltraWinGrid.UltraGrid fpsJobGrid;
        private global::Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private global::Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expEmailSettings;
        private global::Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private global::Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private global::Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
                    
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        EmailBodySubjectControl bodySubjectControl = new EmailBodySubjectControl();
        EmailServerControl serverControl = new EmailServerControl();
        EmailAccountControl emailControl = new EmailAccountControl();

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalvaTec.Connector.Settings.Controls.General.EmailSettingsControl));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.fpsJobGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.expEmailSettings = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            ((System.ComponentModel.ISupportInitialize)(this.fpsJobGrid)).BeginInit();
            this.ultraExplorerBarContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expEmailSettings)).BeginInit();
            this.expEmailSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(607, 258);
            this.ultraExplorerBarContainerControl2.TabIndex = 1;
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(607, 258);
            this.ultraExplorerBarContainerControl3.TabIndex = 2;
            this.ultraExplorerBarContainerControl3.Visible = false;
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(607, 258);
            this.ultraExplorerBarContainerControl5.TabIndex = 3;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // fpsJobGrid
            // 
            this.fpsJobGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.fpsJobGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.fpsJobGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.fpsJobGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.fpsJobGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.fpsJobGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.fpsJobGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.fpsJobGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fpsJobGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.fpsJobGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.fpsJobGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.fpsJobGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpsJobGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fpsJobGrid.Location = new System.Drawing.Point(0, 0);
            this.fpsJobGrid.Name = "fpsJobGrid";
            this.fpsJobGrid.Size = new System.Drawing.Size(607, 202);
            this.fpsJobGrid.TabIndex = 3;
            this.fpsJobGrid.Text = "ultraGrid1";
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.fpsJobGrid);
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(607, 202);
            this.ultraExplorerBarContainerControl4.TabIndex = 3;
            // 
            // expEmailSettings
            // 
            this.expEmailSettings.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.expEmailSettings.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.expEmailSettings.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.expEmailSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl2;
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            ultraExplorerBarGroup1.ItemSettings.AppearancesSmall.Appearance = appearance1;
            ultraExplorerBarGroup1.Tag = ((short)(0));
            ultraExplorerBarGroup1.Text = "Assuntos e Corpos de E-mail";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup2.Key = "dpsjob";
            ultraExplorerBarGroup2.Tag = "2";
            ultraExplorerBarGroup2.Text = "Servidores de E-mail";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup3.Key = "fpsjob";
            ultraExplorerBarGroup3.Tag = "3";
            ultraExplorerBarGroup3.Text = "Contas de E-mail";
            this.expEmailSettings.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3});
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            this.expEmailSettings.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance2;
            this.expEmailSettings.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.UltraToolbar;
            this.expEmailSettings.ImageSizeLarge = new System.Drawing.Size(20, 20);
            this.expEmailSettings.Location = new System.Drawing.Point(0, 0);
            this.expEmailSettings.Name = "expEmailSettings";
            this.expEmailSettings.NavigationOverflowButtonAreaVisible = false;
            this.expEmailSettings.ShowDefaultContextMenu = false;
            this.expEmailSettings.Size = new System.Drawing.Size(609, 373);
            this.expEmailSettings.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.expEmailSettings.TabIndex = 1;
            this.expEmailSettings.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // EmailSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.expEmailSettings);
            this.Name = "EmailSettingsControl";
            this.Size = new System.Drawing.Size(609, 373);
            ((System.ComponentModel.ISupportInitialize)(this.fpsJobGrid)).EndInit();
            this.ultraExplorerBarContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expEmailSettings)).EndInit();
            this.expEmailSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
