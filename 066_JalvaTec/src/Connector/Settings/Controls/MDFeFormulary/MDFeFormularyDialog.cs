/*
 * Edits the settings of an MDF-e form layout in a modal Windows Forms dialog. The dialog holds a
 * name, a table of name/value automatic fields, and four modal sections (road, rail, air and
 * water). Each section has the paths of a first-page and a second-page PDF plus item counts per
 * page. Assigning the Formulary property copies the object into the controls while the setting
 * flag is raised. DoOperation then writes the controls back into that same object and calls
 * Validation, which asks the formulary service to check it and enables Save only when it passes.
 * ValueChangedEvent marks the dialog as edited so that closing without saving asks for
 * confirmation, and Save rebuilds the automatic field list from the table and closes with
 * DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using FormularyMDFe = JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyMDFe;

namespace JalvaTec.Connector.Settings.Controls.MDFeFormulary
{
    /// <summary>
    ///     Class MDFeFormularyDialog.
    ///     Implements the <see cref="Form" />
    /// </summary>
    /// <seealso cref="Form" />
    public partial class MDFeFormularyDialog : Form
    {
        /// <summary>
        ///     The confim form closing
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        ///     The components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     The formulary
        /// </summary>
        private FormularyMDFe formulary;

        /// <summary>
        ///     The service
        /// </summary>
        private IFormularyService service;

        /// <summary>
        ///     The setting
        /// </summary>
        private bool setting;

        private DataSet dataSet1;
        /// <summary>
        /// Editing buffer for the automatic fields, with the columns "name" and "value" that
        /// Validation and btnSave_Click read by name; the Formulary setter fills it and
        /// btnSave_Click copies it back.
        /// </summary>
        private DataTable dtAutomaticFields;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private Panel panel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel24;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox7;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Panel panel6;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox9;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel29;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel30;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor3;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel31;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor4;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel32;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox12;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox14;
        private Infragistics.Win.Misc.UltraLabel ultraLabel33;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel35;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor5;
        private Infragistics.Win.Misc.UltraButton ultraButton3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel39;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor6;
        private Infragistics.Win.Misc.UltraButton ultraButton4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel40;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox16;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox17;
        private Infragistics.Win.Misc.UltraLabel ultraLabel41;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel42;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor7;
        private Infragistics.Win.Misc.UltraButton ultraButton5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel43;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor8;
        private Infragistics.Win.Misc.UltraButton ultraButton6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel44;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox18;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox19;
        private Infragistics.Win.Misc.UltraLabel ultraLabel45;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel46;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor9;
        private Infragistics.Win.Misc.UltraButton ultraButton7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel47;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor10;
        private Infragistics.Win.Misc.UltraButton ultraButton8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel48;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox20;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel49;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor11;
        private Infragistics.Win.Misc.UltraButton ultraButton9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel50;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar4;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private Panel panel7;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox21;
        private Infragistics.Win.Misc.UltraLabel ultraLabel51;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel52;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor11;
        private Infragistics.Win.Misc.UltraButton ultraButton10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel53;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox22;
        private Infragistics.Win.Misc.UltraLabel ultraLabel54;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor12;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel55;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor13;
        private Infragistics.Win.Misc.UltraButton ultraButton11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel56;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
        private Panel panel8;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox23;
        private Infragistics.Win.Misc.UltraLabel ultraLabel57;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor14;
        private Infragistics.Win.Misc.UltraButton ultraButton12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel58;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox24;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor15;
        private Infragistics.Win.Misc.UltraLabel ultraLabel59;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor15;
        private Infragistics.Win.Misc.UltraButton ultraButton13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel60;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar6;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Panel panel2;
        /// <summary>
        /// gbRodoviary, gbFerroviary, gbAquaviary and gbAir share one spot in the panel;
        /// ultraExplorerBar1_ItemCheckStateChanging shows at most one of them at a time and moves
        /// it to the same point.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox gbRodoviary;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRodPage2;
        private Infragistics.Win.Misc.UltraButton btnRodPage2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRodPage1;
        private Infragistics.Win.Misc.UltraButton btnRodPage1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Panel panel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel26;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel25;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddAutomaticFields;
        private ToolStripButton btnRemoveAutomaticFields;
        /// <summary>
        /// btnRemoveAutomaticFields_Click uses this grid's row Index directly as a row position in
        /// dtAutomaticFields, so the grid's row order has to match the table's.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid automaticFieldsGrid;
        private ToolStrip miniToolStrip;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.Misc.UltraGroupBox gbAir;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtAirQtdItemsPage1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAirPage2;
        private Infragistics.Win.Misc.UltraButton btnAirPage2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAirPage1;
        private Infragistics.Win.Misc.UltraButton btnAirPage1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraGroupBox gbAquaviary;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtAquaQtdItemsPage1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAquaPage2;
        private Infragistics.Win.Misc.UltraButton btnAquaPage2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAquaPage1;
        private Infragistics.Win.Misc.UltraButton btnAquaPage1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraGroupBox gbFerroviary;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFerQtdItemsPage1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFerPage2;
        private Infragistics.Win.Misc.UltraButton btnFerPage2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFerPage1;
        private Infragistics.Win.Misc.UltraButton btnFerPage1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRodQtdItemsPage1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel34;
        private Infragistics.Win.Misc.UltraLabel ultraLabel36;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel27;
        private Infragistics.Win.Misc.UltraLabel ultraLabel28;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel22;
        private Infragistics.Win.Misc.UltraLabel ultraLabel23;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox33;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRodQtdItemsPage2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFerQtdItemsPage2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtAirQtdItemsPage2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtAquaQtdItemsPage2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        /// <summary>
        /// Only the road section has these two extra per-page counts; they feed the Seg count
        /// properties and are tinted together with txtRodQtdItemsPage2 when a second-page file is
        /// set.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRodQtdItemsSegPage2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRodQtdItemsSegPage1;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MDFeFormularyDialog" /> class.
        /// </summary>
        public MDFeFormularyDialog()
        {
            // The lines below use gbRodoviary and the other group boxes, so this call comes first.
            InitializeComponent();
            // The service is resolved once from the shared ConnectorMain factory and cast to
            // IFormularyService; Validation calls it on every pass, so it has to be in place
            // before Formulary is assigned.
            service = (IFormularyService) ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);
            // Road entry starts as the only visible section until the explorer bar handler
            // switches it.
            gbRodoviary.Visible = true;
            gbFerroviary.Visible = false;
            gbAquaviary.Visible = false;
            gbAir.Visible = false;
            Size = new System.Drawing.Size(685, 470);
        }

        /// <summary>
        ///     Gets or sets the formulary.
        /// </summary>
        /// <value>The formulary.</value>
        public FormularyMDFe Formulary
        {
            // Returns the same instance that was assigned; DoOperation edits it in place, so a
            // caller holding that reference sees the edits even if Save is never pressed.
            get => formulary;
            set
            {
                // Raising setting makes DoOperation return early and keeps ValueChangedEvent from
                // marking the dialog as edited while the controls are filled below, since those
                // assignments can raise change events.
                setting = true;
                // value and value.Config must be non-null, because both are dereferenced below
                // with no check.
                formulary = value;
        
                // An Id of -1 is shown as an empty box; any other Id is shown as its number, e.g.
                // 42 becomes 42.
                txtId.Text = formulary.Id == -1 ? "" : formulary.Id.ToString();
                txtName.Text = formulary.SettingsName;
                // The table is cleared first so that assigning a second formulary does not append
                // to the previous rows; each AutomaticField becomes one row of Name then Value,
                // matching the column order read back later.
                dtAutomaticFields.Rows.Clear();
                foreach (var afields in formulary.Config.AutomaticFields)
                {
                    dtAutomaticFields.Rows.Add(new object[] { afields.Name, afields.Value });
                }
                
                // Each modal section may be null; a null section shows an empty path and zero
                // counts, and DoOperation later skips it, so this dialog never creates a missing
                // section.
                txtRodPage1.Text = formulary.RoadModal != null ? formulary.RoadModal.FileNameFirstPage : string.Empty;
                txtRodPage2.Text = formulary.RoadModal != null ? formulary.RoadModal.FileNameSecondPage : string.Empty;

                txtRodQtdItemsPage1.Value = formulary.RoadModal != null ? formulary.RoadModal.DocOriginNumberItemsFirstPage : 0;
                txtRodQtdItemsPage2.Value = formulary.RoadModal != null ? formulary.RoadModal.DocOriginNumberItemsSecondPage : 0;

                txtRodQtdItemsSegPage1.Value = formulary.RoadModal != null ? formulary.RoadModal.DocOriginNumberItemsSegFirstPage : 0;
                txtRodQtdItemsSegPage2.Value = formulary.RoadModal != null ? formulary.RoadModal.DocOriginNumberItemsSegSecondPage : 0;

                // Rail, air and water each show two paths and two counts; unlike road, they have
                // no Seg counts.
                txtFerPage1.Text = formulary.RailRoadModal != null ? formulary.RailRoadModal.FileNameFirstPage : string.Empty;
                txtFerPage2.Text = formulary.RailRoadModal != null ? formulary.RailRoadModal.FileNameSecondPage : string.Empty;

                txtFerQtdItemsPage1.Value = formulary.RailRoadModal != null ? formulary.RailRoadModal.DocOriginNumberItemsFirstPage : 0;
                txtFerQtdItemsPage2.Value = formulary.RailRoadModal != null ? formulary.RailRoadModal.DocOriginNumberItemsSecondPage : 0;

                txtAirPage1.Text = formulary.WayAirModal != null ? formulary.WayAirModal.FileNameFirstPage : string.Empty;
                txtAirPage2.Text = formulary.WayAirModal != null ? formulary.WayAirModal.FileNameSecondPage : string.Empty;

                txtAirQtdItemsPage1.Value = formulary.WayAirModal != null ? formulary.WayAirModal.DocOriginNumberItemsFirstPage : 0;
                txtAirQtdItemsPage2.Value = formulary.WayAirModal != null ? formulary.WayAirModal.DocOriginNumberItemsSecondPage : 0;

                txtAquaPage1.Text = formulary.WayWaterModal != null ? formulary.WayWaterModal.FileNameFirstPage : string.Empty;
                txtAquaPage2.Text = formulary.WayWaterModal != null ? formulary.WayWaterModal.FileNameSecondPage : string.Empty;

                txtAquaQtdItemsPage1.Value = formulary.WayWaterModal != null ? formulary.WayWaterModal.DocOriginNumberItemsFirstPage : 0;
                txtAquaQtdItemsPage2.Value = formulary.WayWaterModal != null ? formulary.WayWaterModal.DocOriginNumberItemsSecondPage : 0;

                // The flag is lowered before DoOperation because, while it is still set, the call
                // would return at once and btnSave would keep its previous enabled state.
                setting = false;
                // This first pass writes the just-loaded control values straight back and runs
                // Validation, which sets btnSave.Enabled and posts a status message for the loaded
                // formulary.
                DoOperation();
            }
        }

        /// <summary>
        /// Copies the controls into formulary, refreshes the second-page tints and sets
        /// btnSave.Enabled from Validation. It runs from ValueChangedEvent, after a file is picked,
        /// and once at the end of the Formulary setter. formulary must already be assigned, since
        /// nothing here checks it for null.
        /// </summary>
        private void DoOperation()
        {
            // While the setter is still filling controls, writing back would copy half-loaded
            // values into the object, so the pass is skipped.
            if (setting)
            {
                return;
            }
            formulary.SettingsName = txtName.Text;

            // Only sections present on the formulary are written; for a null section, its
            // controls' values go nowhere.
            if (formulary.RoadModal != null)
            {
                formulary.RoadModal.FileNameFirstPage = txtRodPage1.Text;
                formulary.RoadModal.FileNameSecondPage = txtRodPage2.Text;

                // A non-empty second-page path tints the road second-page count editors, and an
                // empty path resets them to white. Only the colour depends on the path; the counts
                // below are written either way.
                if (string.IsNullOrEmpty(txtRodPage2.Text) == false)
                {
                    txtRodQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                    txtRodQtdItemsSegPage2.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                }
                else
                {
                    txtRodQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.White;
                    txtRodQtdItemsSegPage2.Appearance.BackColor = System.Drawing.Color.White;
                }

                // If Convert.ToInt32 throws on the editor's boxed value, for example one beyond
                // the Int32 range or one that cannot be converted, the count falls back to 0
                // instead of stopping the pass. A null value converts to 0 without throwing, and a
                // fractional value is rounded with ties to even (2.5 gives 2).
                try
                {
                    formulary.RoadModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtRodQtdItemsPage1.Value);
                }
                catch
                {
                    formulary.RoadModal.DocOriginNumberItemsFirstPage = 0;
                }

                try
                {
                    formulary.RoadModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtRodQtdItemsPage2.Value);
                }
                catch
                {
                    formulary.RoadModal.DocOriginNumberItemsSecondPage = 0;
                }
                
                // The Seg counts follow the same fallback rule and exist only on the road section.
                try
                {
                    formulary.RoadModal.DocOriginNumberItemsSegFirstPage = Convert.ToInt32(txtRodQtdItemsSegPage1.Value);
                }
                catch
                {
                    formulary.RoadModal.DocOriginNumberItemsSegFirstPage = 0;
                }
                try
                {
                    formulary.RoadModal.DocOriginNumberItemsSegSecondPage = Convert.ToInt32(txtRodQtdItemsSegPage2.Value);
                }
                catch
                {
                    formulary.RoadModal.DocOriginNumberItemsSegSecondPage = 0;
                }
            }


            // Rail repeats the road steps: both paths, the second-page tint on one count editor,
            // then two counts with the same fallback to 0.
            if (formulary.RailRoadModal != null)
            {
                formulary.RailRoadModal.FileNameFirstPage = txtFerPage1.Text;
                formulary.RailRoadModal.FileNameSecondPage = txtFerPage2.Text;

                if (string.IsNullOrEmpty(txtFerPage2.Text) == false)
                {
                    txtFerQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                }
                else
                {
                    txtFerQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.White;
                }

                try
                {
                    formulary.RailRoadModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtFerQtdItemsPage1.Value);
                }
                catch
                {
                    formulary.RailRoadModal.DocOriginNumberItemsFirstPage = 0;
                }

                try
                {
                    formulary.RailRoadModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtFerQtdItemsPage2.Value);
                }
                catch
                {
                    formulary.RailRoadModal.DocOriginNumberItemsSecondPage = 0;
                }
            }

            // Air follows the same pattern as rail.
            if (formulary.WayAirModal != null)
            {
                formulary.WayAirModal.FileNameFirstPage = txtAirPage1.Text;
                formulary.WayAirModal.FileNameSecondPage = txtAirPage2.Text;

                if (string.IsNullOrEmpty(txtAirPage2.Text) == false)
                {
                    txtAirQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                }
                else
                {
                    txtAirQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.White;
                }

                try
                {
                    formulary.WayAirModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtAirQtdItemsPage1.Value);
                }
                catch
                {
                    formulary.WayAirModal.DocOriginNumberItemsFirstPage = 0;
                }

                try
                {
                    formulary.WayAirModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtAirQtdItemsPage2.Value);
                }
                catch
                {
                    formulary.WayAirModal.DocOriginNumberItemsSecondPage = 0;
                }
            }

            // Water follows the same pattern as rail.
            if (formulary.WayWaterModal != null)
            {
                formulary.WayWaterModal.FileNameFirstPage = txtAquaPage1.Text;
                formulary.WayWaterModal.FileNameSecondPage = txtAquaPage2.Text;

                if (string.IsNullOrEmpty(txtAquaPage2.Text) == false)
                {
                    txtAquaQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                }
                else
                {
                    txtAquaQtdItemsPage2.Appearance.BackColor = System.Drawing.Color.White;
                }

                try
                {
                    formulary.WayWaterModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtAquaQtdItemsPage1.Value);
                }
                catch
                {
                    formulary.WayWaterModal.DocOriginNumberItemsFirstPage = 0;
                }
                try
                {
                    formulary.WayWaterModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtAquaQtdItemsPage2.Value);
                }
                catch
                {
                    formulary.WayWaterModal.DocOriginNumberItemsSecondPage = 0;
                }
            }


            // Save availability is recomputed from the object just written, so the button reflects
            // the latest pass rather than the state at load.
            btnSave.Enabled = Validation();
        }

        /// <summary>
        ///     Validations this instance.
        /// </summary>
        /// <returns><c>true</c> if valid, <c>false</c> otherwise.</returns>
        private bool Validation()
        {
            // Two checks run in order: the service's CheckFormMDFe on the formulary, then every
            // automatic field row. A BusinessException from either ends the check, and its message
            // is shown as an error and false is returned; other exception types are not caught
            // here and leave the method.
            try
            {
                service.CheckFormMDFe(formulary);

                foreach (DataRow dRow in this.dtAutomaticFields.Rows)
                {
                    // Cells of a newly added row hold DBNull, whose ToString gives an empty
                    // string, so a row that was added but not yet filled fails the test below.
                    var name = Convert.ToString(dRow["name"].ToString());
                    var value = Convert.ToString(dRow["value"].ToString());

                    // One row missing either its name or its value is enough to fail the whole
                    // check.
                    if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                        throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
                }

                // Reaching this point means both checks passed. Because DoOperation calls this
                // method on each pass, this information message is refreshed with every edit.
                ConnectorMain.Instance.ShowMessage("O formulário já pode ser adicionado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException ex)
            {
                // The message of the first failing rule is the one the user sees.
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary>
        ///     Values the changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            // Changes raised while the setter loads values are not user edits, so only changes
            // outside that window set the flag that triggers the close confirmation. DoOperation
            // is called in both cases but returns early during loading.
            if (!setting)
            {
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        /// <summary>
        ///     MDFes the formulary dialog form closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs" /> instance containing the event data.</param>
        private void MDFeFormularyDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close after Save carries DialogResult.OK and skips the prompt; any other close
            // after a user edit hands e to Utility.ConfirmFormClosing. Otherwise the status
            // message is cleared with an empty text and MessageEnum.None.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        /// <summary>
        /// Adds a row whose two cells are null, stored by the DataTable as DBNull; Validation
        /// rejects the form until both name and value are filled.
        /// </summary>
        private void btnAddAutomaticFields_Click(object sender, EventArgs e)
        {
            dtAutomaticFields.Rows.Add(new object[2]);
        }

        /// <summary>
        /// Removes the first grid row, scanning from the top, that is either selected or holds the
        /// active cell. With an empty table it does nothing; with rows but no selection and no
        /// active cell, it shows an error.
        /// </summary>
        private void btnRemoveAutomaticFields_Click(object sender, EventArgs e)
        {
            if (dtAutomaticFields.Rows.Count > 0)
            {
                toolStrip1.Focus();
                bool flagFoundCellSelected = false;
                int rowIndexSelected = -1;
                // Percorre as linhas para verificar qual linha está selecionada
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.automaticFieldsGrid.Rows)
                {
                    // Verifica se a linha está selecionada.
                    if (row.Selected)
                    {
                        // A selected row ends the search, but rows above it were already checked
                        // for an active cell, so an active cell in an earlier row takes precedence
                        // over a selection further down.
                        rowIndexSelected = row.Index;
                        break;
                    }
                    else
                    {
                        // Percorre as células de cada linha para verificar se alguma está ativa e em seguida remover a linha selecionada.
                        foreach (Infragistics.Win.UltraWinGrid.UltraGridCell cell in row.Cells)
                        {
                            if (cell.Activated)
                            {
                                rowIndexSelected = row.Index;
                                flagFoundCellSelected = true;
                                break;
                            }
                        }
                        // The inner break only leaves the cell loop, so this flag carries the
                        // match out of the row loop as well.
                        if (flagFoundCellSelected)
                        {
                            break;
                        }
                    }
                }

                // The grid's row Index is used as the DataTable position; e.g. with three rows and
                // the active cell in the second, Index 1 removes dtAutomaticFields.Rows[1].
                if (rowIndexSelected > -1)
                {
                    this.dtAutomaticFields.Rows.RemoveAt(rowIndexSelected);
                }
                else
                {
                    Utility.ShowError("Não há linha selecionada para remoção");
                }
            }
        }

        /// <summary>
        /// Rebuilds formulary.Config.AutomaticFields from the table and closes the dialog with OK
        /// when Validation passes.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The list is cleared before validating. Validation reads only the table, so the check
            // is unaffected, but when it fails the formulary keeps an empty list until a later
            // successful save.
            formulary.Config.AutomaticFields.Clear();

            if (Validation())
            {

                // Rows are added in table order, one AutomaticField per row, and nothing here
                // merges rows that share a name.
                foreach (DataRow dRow in this.dtAutomaticFields.Rows)
                {
                    var name = Convert.ToString(dRow["name"].ToString());
                    var value = Convert.ToString(dRow["value"].ToString());

                    formulary.Config.AutomaticFields.Add(new AutomaticField(name, value));
                }
                // Setting DialogResult on a modal form closes it; FormClosing then sees OK and
                // skips the confirmation.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Each assignment inside an if sets Visible to whether the clicked item's key matches that
        /// section, and the if tests the assigned value. One matching key shows its group and hides
        /// the other three, while a key matching none hides all four. The shown group is moved to
        /// the same point so that every section occupies one place.
        /// </summary>
        private void ultraExplorerBar1_ItemCheckStateChanging(object sender, CancelableItemEventArgs e)
        {
            if ((gbRodoviary.Visible = e.Item.Key == "rodoviary.dataentry"))
            {
                gbRodoviary.Location = new System.Drawing.Point(6, 9);
            }
            if ((gbFerroviary.Visible = e.Item.Key == "ferroviary.dataentry"))
            {
                gbFerroviary.Location = new System.Drawing.Point(6, 9);
            }
            if ((gbAquaviary.Visible = e.Item.Key == "aquaviary.dataentry"))
            {
                gbAquaviary.Location = new System.Drawing.Point(6, 9);
            }
            if ((gbAir.Visible = e.Item.Key == "air.dataentry"))
            {
                gbAir.Location = new System.Drawing.Point(6, 9);
            }
        }

        private void btnFindFileClick(object sender, EventArgs e)
        {
            // The sender is cast to UltraButton, so any other sender type would throw here. The
            // target box is chosen by the button's Name, so a button whose Name matches no case
            // falls to default and does nothing.
            switch (((Infragistics.Win.Misc.UltraButton)sender).Name)
            {
                case "btnRodPage1":
                    FindPathFile(ref txtRodPage1);
                    break;
                case "btnRodPage2":
                    FindPathFile(ref txtRodPage2);
                    break;
                case "btnFerPage1":
                    FindPathFile(ref txtFerPage1);
                    break;
                case "btnFerPage2":
                    FindPathFile(ref txtFerPage2);
                    break;
                case "btnAquaPage1":
                    FindPathFile(ref txtAquaPage1);
                    break;
                case "btnAquaPage2":
                    FindPathFile(ref txtAquaPage2);
                    break;
                case "btnAirPage1":
                    FindPathFile(ref txtAirPage1);
                    break;
                case "btnAirPage2":
                    FindPathFile(ref txtAirPage2);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lets the user choose a PDF for the given editor. Only on OK is the path stored and
        /// DoOperation run to copy it into the formulary and re-validate; cancelling leaves both
        /// the text and the object unchanged.
        /// </summary>
        private void FindPathFile(ref Infragistics.Win.UltraWinEditors.UltraTextEditor textEditor)
        {
            var ofd = new OpenFileDialog();
            // The single filter entry limits the dialog to .pdf files, and FilterIndex 1 selects
            // it, since the index is 1-based.
            ofd.Filter = "Formulários MDF-e (*.pdf)|*.pdf";
            ofd.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing does not shift relative paths.
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                // The full path chosen is stored, not only the file name.
                textEditor.Text = ofd.FileName;
                DoOperation();
            }
        }
    }
}
