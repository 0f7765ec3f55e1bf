/*
 * Copies the values of the dialog's editors into the shared `formulary` object and then sets
 * btnSave.Enabled from Validation(), so saving reflects the values just copied. DoOperation
 * returns at once while the `setting` flag is raised. Otherwise it writes the general name and
 * contingency copy count, then walks the transport blocks in a fixed order: road, 300-page road,
 * rail, pipeline, air, supplementary, waterway and multimodal. Within a block, text boxes become
 * form file names and numeric editors become per-page item limits. Each limit also sets its paired
 * duplex editor's MaxValue to one less, and only after a block's caps are set are its duplex
 * values passed through ValidateNumericEditor. Each numeric field has its own try/catch that
 * stores 0 on any exception, so one bad editor does not stop the rest of the copy.
 */
#region Usings

using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using TORRELIO.Certificado.Sdk.Gerenciamento.VO;
using JalvaTec.Connector.Settings.Controls.DdeStandard;
using JalvaTec.Connector.Settings.Controls.TowerIP;
using JalvaTec.Connector.Settings.Core;
using JalvaTec.eForms.Connector.Settings.Util;
using JalvaTec.License.VO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.Templates.Configuration;
using JalvaTec.eForms.DataServices.TemplatesAndConfiguration.ValueObjects;
using JalvaTec.eForms.DataServices.XmlConfig;
using JalvaTec.eForms.DataServices.XmlData.CacheDemand;
using JalvaTec.eForms.DataServices.XmlData.Formularies.Pdf;
using JalvaTec.eForms.DataServices.XmlData.Formularies.Publishers;
using JalvaTec.eForms.DataServices.XmlData.Formularies.Templates.Configurators;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Templates.AdditionalInformation;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Templates.Pdfs;
using JalvaTec.eForms.VO;
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.VO.Publishers;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.FactoryMethods;
using TORRELIO.Certificado.Sdk.Consulta;
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.Models;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Templates;

#endregion

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        #region Specific Methods

        /// <summary>
        /// Writes the whole screen into `formulary` in one pass and ends by recomputing
        /// btnSave.Enabled. `formulary` and formulary.RoadModal300 must be non-null once the
        /// `setting` guard is passed, because both are read without a check. Every other modal
        /// block is skipped when its modal is null. Besides the configuration, the method changes
        /// editor state: duplex MaxValue caps and the back colour of some page-2 editors.
        /// </summary>
        private void DoOperation()
        {
            #region Ignora procedimento caso a página esteja carregando

            // DoOperation runs while the controls are being filled on load, so returning here
            // keeps half-loaded screen values from overwriting the configuration.
            if (setting)
                return;

            #endregion

            // Configuração Geral
            formulary.Config.SettingsName = txtName.Text;
            // Empty, whitespace or non-numeric text means zero contingency copies, and the modal
            // blocks below are still updated.
            int contingencyCopies;
            // int.TryParse uses NumberStyles.Integer and the current culture. Surrounding spaces
            // and a sign are accepted, so " 3 " stores 3 and "-2" stores -2, because no lower
            // bound is applied here. A number beyond Int32.MaxValue fails the parse and stores 0.
            formulary.ContingencyCopiesQuantity = int.TryParse(txtNPrintContingency.Text, out contingencyCopies) ? contingencyCopies : 0;

            #region Rodoviário

            // Each modal is filled only when the configuration holds it. A null modal keeps its
            // block of controls from being read at all.
            if (formulary.RoadModal != null)
            {
                // Página 2
                formulary.RoadModal.FileNameSecondPage = txtFormularyPatternGeneral.Text;

                // Each page limit and its duplex limit follow one pattern, repeated for every
                // modal below. A page limit is read first, and its duplex editor's MaxValue is set
                // to one below it. Example: 20 items on the page caps the duplex editor at 19.
                try
                {
                    // Convert.ToInt32 returns 0 for a null Value. It throws for DBNull or text
                    // that is not a number, and the catch then stores 0.
                    formulary.RoadModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigGeneral.Value);
                    // This line is skipped when the conversion throws. The duplex editor then
                    // keeps its previous cap while the stored page limit becomes 0.
                    txtDocOrigGeneralDuplex.MaxValue = formulary.RoadModal.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.DocOriginNumberItemsSecondPage = 0; }
                // The duplex value is read only after its editor's MaxValue was updated above, so
                // ValidateNumericEditor sees the new cap. Moving these duplex blocks ahead of the
                // page-limit blocks would validate against the old cap.
                try
                {
                    // ValidateNumericEditor gets the currently stored duplex value together with
                    // the editor. Any exception from it stores 0 instead.
                    formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigGeneralDuplex);
                }
                catch { formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.RoadModal.FractionedBurden.FileNameFirstPage = txtFractionedBurden.Text;

                // Página 2
                formulary.RoadModal.FractionedBurden.FileNameSecondPage = txtFractionedBurden2.Text;
                // A second-page form name tints the second-page item editor light yellow, and
                // clearing the name turns it back to white. Only the colour changes, and the
                // editor's value is still read below either way.
                if (!String.IsNullOrEmpty(txtFractionedBurden2.Text))
                    txtDocOrigFractionedBurden2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                else
                    txtDocOrigFractionedBurden2.Appearance.BackColor = Color.White;
                // First-page limit of this section. It caps txtDocOrigFractionedBurdenDuplex,
                // which is validated further down.
                try
                {
                    // If Value holds a fractional number, Convert.ToInt32 rounds to the nearest
                    // integer with halves going to even. So 2.5 stores 2, 3.5 stores 4, and the
                    // duplex cap on the next line follows the rounded value.
                    formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigFractionedBurden.Value);
                    // A page limit of 0 gives a MaxValue of -1. A page limit of 1 gives a MaxValue
                    // of 0.
                    txtDocOrigFractionedBurdenDuplex.MaxValue = formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage = 0; }
                // Second-page limit, paired with the "2" duplex editor. The first-page and
                // second-page caps are kept apart, so each page has its own duplex limit.
                try
                {
                    // Reads txtDocOrigFractionedBurden2, the editor tinted just above. The tint
                    // does not change what is stored here.
                    formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigFractionedBurden2.Value);
                    // Example: a second-page limit of 30 caps txtDocOrigFractionedBurdenDuplex2 at
                    // 29, whatever the first-page limit is.
                    txtDocOrigFractionedBurdenDuplex2.MaxValue = formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage = 0; }
                // Both duplex values of this section are read after both of its caps are set.
                try
                {
                    // The first argument is the duplex value stored by the previous run. If this
                    // call throws, the catch overwrites that earlier value with 0 rather than
                    // keeping it.
                    formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex, txtDocOrigFractionedBurdenDuplex);
                }
                catch { formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Second-page duplex of the fractioned section. It is checked against the cap set
                // from txtDocOrigFractionedBurden2 a few lines above.
                try
                {
                    // The result replaces DocOriginNumberItemsSecondPageDuplex only when
                    // ValidateNumericEditor returns normally.
                    formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex, txtDocOrigFractionedBurdenDuplex2);
                }
                catch { formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.RoadModal.ClosedBurden.FileNameFirstPage = txtClosedBurden.Text;

                // Página 2
                formulary.RoadModal.ClosedBurden.FileNameSecondPage = txtClosedBurden2.Text;
                // Same tint rule as the fractioned section: light yellow while a second-page form
                // name is present.
                if (!String.IsNullOrEmpty(txtClosedBurden2.Text))
                    txtDocOrigClosedBurden2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                else
                    txtDocOrigClosedBurden2.Appearance.BackColor = Color.White;
                // The closed-burden page limits and duplex limits follow the fractioned section
                // exactly, with their own editors.
                try
                {
                    // Example: a page limit of 12 stores 12 and caps txtDocOrigClosedBurdenDuplex
                    // at 11.
                    formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigClosedBurden.Value);
                    // An exception from this MaxValue assignment also falls into the catch below,
                    // which then replaces the limit just stored with 0.
                    txtDocOrigClosedBurdenDuplex.MaxValue = formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage = 0; }
                // Second page of closed burden. It reads the editor that turns light yellow when
                // txtClosedBurden2 holds a form name.
                try
                {
                    // A null Value converts to 0 without throwing, so an emptied editor stores 0
                    // and still sets a cap.
                    formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigClosedBurden2.Value);
                    // Example: with a stored 0 from a null Value, txtDocOrigClosedBurdenDuplex2
                    // gets a MaxValue of -1.
                    txtDocOrigClosedBurdenDuplex2.MaxValue = formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage = 0; }
                // Closed-burden duplex reads start here, after both closed-burden caps were
                // written.
                try
                {
                    // Pairs the first-page duplex field with txtDocOrigClosedBurdenDuplex, the
                    // editor capped from txtDocOrigClosedBurden.
                    formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex, txtDocOrigClosedBurdenDuplex);
                }
                catch { formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex = 0; }
                // The second-page duplex has its own try, so a failure in the first-page read
                // above leaves this one unaffected.
                try
                {
                    // Pairs the second-page duplex field with txtDocOrigClosedBurdenDuplex2,
                    // capped from txtDocOrigClosedBurden2.
                    formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex, txtDocOrigClosedBurdenDuplex2);
                }
                catch { formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.RoadModal.DangerousBurden.FileNameFirstPage = txtDangerousBurden.Text;

                // Página 2
                formulary.RoadModal.DangerousBurden.FileNameSecondPage = txtDangerousBurden2.Text;
                // The tint applies only to the document-origin editor of page 2. The page-2
                // dangerous-products editor is not tinted here.
                if (!String.IsNullOrEmpty(txtDangerousBurden2.Text))
                    txtDocOrigDangerousBurden2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                else
                    txtDocOrigDangerousBurden2.Appearance.BackColor = Color.White;
                // The dangerous section reads its two document-origin limits first, then its two
                // dangerous-products limits. By the time the duplex reads start, all four caps are
                // set.
                try
                {
                    // Example: 8 stores 8 and caps txtDocOrigDangerousBurdenDuplex at 7.
                    formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigDangerousBurden.Value);
                    // Only the document-origin duplex editor is capped here. The products duplex
                    // editors get their caps further down.
                    txtDocOrigDangerousBurdenDuplex.MaxValue = formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage = 0; }
                // Second-page document-origin limit of dangerous burden, read from the editor
                // tinted above.
                try
                {
                    // A non-numeric string in Value makes Convert.ToInt32 throw FormatException,
                    // so this field becomes 0.
                    formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigDangerousBurden2.Value);
                    // Skipped together with the assignment above when the conversion throws.
                    txtDocOrigDangerousBurdenDuplex2.MaxValue = formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage = 0; }
                // Dangerous sections keep a second pair of limits for the products list. It is
                // capped the same way as the document-origin list, one below the page limit.
                try
                {
                    // A failed conversion zeroes only this products limit. The document-origin
                    // limits set above are left untouched.
                    formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage = Convert.ToInt32(txtDangerousProducts.Value);
                    // Example: 6 dangerous products on page 1 caps txtDangerousProductsDuplex at
                    // 5.
                    txtDangerousProductsDuplex.MaxValue = formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage = 0; }
                // Second-page products limit, kept apart from the first-page one.
                try
                {
                    // A null Value stores 0 here without throwing.
                    formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage = Convert.ToInt32(txtDangerousProducts2.Value);
                    // That null case gives txtDangerousProductsDuplex2 a MaxValue of -1.
                    txtDangerousProductsDuplex2.MaxValue = formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage = 0; }
                // The four duplex values come after all four caps, so each one is checked against
                // the cap just set from its matching page limit.
                try
                {
                    // Each of the four duplex reads below sits in its own try, so a failure in one
                    // leaves the results of the other three in place.
                    formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex, txtDocOrigDangerousBurdenDuplex);
                }
                catch { formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Document-origin duplex for page 2, against the cap from
                // txtDocOrigDangerousBurden2.
                try
                {
                    // The stored page-2 duplex value goes in, and whatever ValidateNumericEditor
                    // returns is written back.
                    formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex, txtDocOrigDangerousBurdenDuplex2);
                }
                catch { formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex = 0; }
                // Products duplex reads follow the document-origin ones. They use the caps set
                // from txtDangerousProducts and txtDangerousProducts2.
                try
                {
                    // First-page products duplex, checked with txtDangerousProductsDuplex.
                    formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex, txtDangerousProductsDuplex);
                }
                catch { formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex = 0; }
                // Last read of the dangerous section. A failure here stores 0 only for the page-2
                // products duplex.
                try
                {
                    // Second-page products duplex, checked with txtDangerousProductsDuplex2.
                    formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex, txtDangerousProductsDuplex2);
                }
                catch { formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.RoadModal.FractionedDangerousBurden.FileNameFirstPage = txtFractionedDangerousBurden.Text;

                // Página 2
                formulary.RoadModal.FractionedDangerousBurden.FileNameSecondPage = txtFractionedDangerousBurden2.Text;
                // Same tint rule as the other road sections, applied to the fractioned dangerous
                // page-2 editor.
                if (!String.IsNullOrEmpty(txtFractionedDangerousBurden2.Text))
                    txtDocOrigFractionedDangerousBurden2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                else
                    txtDocOrigFractionedDangerousBurden2.Appearance.BackColor = Color.White;
                // This section mirrors the dangerous-burden section, with its own editors for
                // document origins and dangerous products.
                try
                {
                    // Fractioned dangerous limits come from their own editors. Nothing here
                    // touches the DangerousBurden fields set above, even though the fields have
                    // the same names.
                    formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigFractionedDangerousBurden.Value);
                    // Example: 10 caps txtDocOrigFractionedDangerousBurdenDuplex at 9.
                    txtDocOrigFractionedDangerousBurdenDuplex.MaxValue = formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage - 1;

                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage = 0; }
                // Page-2 document-origin limit, read from the editor tinted just above.
                try
                {
                    // If Value is DBNull, Convert.ToInt32 throws and this limit becomes 0.
                    formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigFractionedDangerousBurden2.Value);
                    // Keeps its earlier cap whenever the line above throws.
                    txtDocOrigFractionedDangerousBurdenDuplex2.MaxValue = formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage = 0; }
                // Products list of the fractioned dangerous section.
                try
                {
                    // Example: 4 products caps txtFractionedDangerousProductsDuplex at 3.
                    formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage = Convert.ToInt32(txtFractionedDangerousProducts.Value);
                    // The subtraction is plain int arithmetic, so a stored 0 yields -1.
                    txtFractionedDangerousProductsDuplex.MaxValue = formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage = 0; }
                // Second-page products limit of this section.
                try
                {
                    // Read from txtFractionedDangerousProducts2, which has no tint rule.
                    formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage = Convert.ToInt32(txtFractionedDangerousProducts2.Value);
                    // Caps the page-2 products duplex editor one below this limit.
                    txtFractionedDangerousProductsDuplex2.MaxValue = formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage = 0; }
                // Duplex reads for this section start only after all four of its caps are set.
                try
                {
                    // First-page document-origin duplex, using the cap from
                    // txtDocOrigFractionedDangerousBurden.
                    formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex, txtDocOrigFractionedDangerousBurdenDuplex);
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 document-origin duplex. It has its own try, like each read below.
                try
                {
                    // Uses txtDocOrigFractionedDangerousBurdenDuplex2, capped a few lines above.
                    formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex, txtDocOrigFractionedDangerousBurdenDuplex2);
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex = 0; }
                // Products duplex reads of this section, first page then second.
                try
                {
                    // Checked with txtFractionedDangerousProductsDuplex and the cap set from
                    // txtFractionedDangerousProducts.
                    formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex, txtFractionedDangerousProductsDuplex);
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex = 0; }
                // Final read of the fractioned dangerous section.
                try
                {
                    // Checked with txtFractionedDangerousProductsDuplex2.
                    formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex, txtFractionedDangerousProductsDuplex2);
                }
                catch { formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.RoadModal.NewVehiclesClosed.FileNameFirstPage = txtNewVehiclesClosed.Text;

                // Página 2
                formulary.RoadModal.NewVehiclesClosed.FileNameSecondPage = txtNewVehiclesClosed2.Text;
                // Same tint rule, applied to the page-2 document-origin editor of new vehicles
                // closed.
                if (!String.IsNullOrEmpty(txtNewVehiclesClosed2.Text))
                    txtDocOrigNewVehiclesClosed2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                else
                    txtDocOrigNewVehiclesClosed2.Appearance.BackColor = Color.White;
                // New vehicles closed reads the two document-origin limits, then the two
                // vehicle-list limits, then all four duplex values.
                try
                {
                    // Example: 15 items caps txtDocOrigNewVehiclesClosedDuplex at 14.
                    formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigNewVehiclesClosed.Value);
                    // Caps only the document-origin duplex editor. The vehicle-list duplex editors
                    // are capped separately below.
                    txtDocOrigNewVehiclesClosedDuplex.MaxValue = formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage = 0; }
                // Page-2 document-origin limit, read from the editor tinted above.
                try
                {
                    // A failed conversion here zeroes only DocOriginNumberItemsSecondPage.
                    formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigNewVehiclesClosed2.Value);
                    // Example: 18 on page 2 caps txtDocOrigNewVehiclesClosedDuplex2 at 17.
                    txtDocOrigNewVehiclesClosedDuplex2.MaxValue = formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage = 0; }
                // New-vehicle sections carry a separate item limit for the vehicle list, capped
                // one below its page limit like the others.
                try
                {
                    // txtNumberNewVehiclesClosed is a separate editor from the document-origin
                    // one. Its value goes only to NewVehiclesNumberItemsFirstPage.
                    formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage = Convert.ToInt32(txtNumberNewVehiclesClosed.Value);
                    // Example: 5 vehicles caps txtNumberNewVehiclesClosedDuplex at 4.
                    txtNumberNewVehiclesClosedDuplex.MaxValue = formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage = 0; }
                // Second-page vehicle-list limit.
                try
                {
                    // A null Value stores 0, and the cap on the next line becomes -1.
                    formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage = Convert.ToInt32(txtNumberNewVehiclesClosed2.Value);
                    // Caps txtNumberNewVehiclesClosedDuplex2 from the page-2 vehicle limit.
                    txtNumberNewVehiclesClosedDuplex2.MaxValue = formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage = 0; }
                // The duplex values are read after all four caps of this section are in place.
                try
                {
                    // First-page document-origin duplex, checked with the cap from
                    // txtDocOrigNewVehiclesClosed.
                    formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex, txtDocOrigNewVehiclesClosedDuplex);
                }
                catch { formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 document-origin duplex.
                try
                {
                    // Uses txtDocOrigNewVehiclesClosedDuplex2.
                    formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex, txtDocOrigNewVehiclesClosedDuplex2);
                }
                catch { formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex = 0; }
                // Vehicle-list duplex reads, after both vehicle-list caps.
                try
                {
                    // Checked with txtNumberNewVehiclesClosedDuplex.
                    formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex, txtNumberNewVehiclesClosedDuplex);
                }
                catch { formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex = 0; }
                // Last read of new vehicles closed.
                try
                {
                    // Checked with txtNumberNewVehiclesClosedDuplex2.
                    formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex, txtNumberNewVehiclesClosedDuplex2);
                }
                catch { formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.RoadModal.NewVehiclesFractioned.FileNameFirstPage = txtNewVehiclesFractioned.Text;

                // Página 2
                formulary.RoadModal.NewVehiclesFractioned.FileNameSecondPage = txtNewVehiclesFractioned2.Text;
                // Same tint rule for new vehicles fractioned.
                if (!String.IsNullOrEmpty(txtNewVehiclesFractioned2.Text))
                    txtDocOrigNewVehiclesFractioned2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                else
                    txtDocOrigNewVehiclesFractioned2.Appearance.BackColor = Color.White;
                // Same structure as new vehicles closed, using the fractioned editors.
                try
                {
                    // Fractioned new vehicles must use the Fractioned editors. Swapping them with
                    // the closed ones would store each section's limits on the other.
                    formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigNewVehiclesFractioned.Value);
                    // Example: 16 caps txtDocOrigNewVehiclesFractionedDuplex at 15.
                    txtDocOrigNewVehiclesFractionedDuplex.MaxValue = formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage - 1;

                }
                catch { formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage = 0; }
                // Page-2 document-origin limit, read from the editor tinted above.
                try
                {
                    // DBNull or non-numeric text stores 0 and skips the cap update.
                    formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigNewVehiclesFractioned2.Value);
                    // Caps the page-2 document-origin duplex editor.
                    txtDocOrigNewVehiclesFractionedDuplex2.MaxValue = formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage = 0; }
                // Vehicle-list limits of the fractioned section.
                try
                {
                    // Example: a vehicle-list limit of 3 caps txtNumberNewVehiclesFractionedDuplex
                    // at 2.
                    formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage = Convert.ToInt32(txtNumberNewVehiclesFractioned.Value);
                    // A limit of 1 gives this editor a MaxValue of 0.
                    txtNumberNewVehiclesFractionedDuplex.MaxValue = formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage = 0; }
                // Second-page vehicle-list limit.
                try
                {
                    // Read from txtNumberNewVehiclesFractioned2.
                    formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage = Convert.ToInt32(txtNumberNewVehiclesFractioned2.Value);
                    // Caps txtNumberNewVehiclesFractionedDuplex2.
                    txtNumberNewVehiclesFractionedDuplex2.MaxValue = formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage - 1;
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage = 0; }
                // Duplex reads of the fractioned section, after its four caps.
                try
                {
                    // First-page document-origin duplex.
                    formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex, txtDocOrigNewVehiclesFractionedDuplex);
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 document-origin duplex, in its own try.
                try
                {
                    // Checked with txtDocOrigNewVehiclesFractionedDuplex2.
                    formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex, txtDocOrigNewVehiclesFractionedDuplex2);
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex = 0; }
                // First-page vehicle-list duplex.
                try
                {
                    // Checked with txtNumberNewVehiclesFractionedDuplex.
                    formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex, txtNumberNewVehiclesFractionedDuplex);
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex = 0; }
                // Last read of the road block.
                try
                {
                    // Checked with txtNumberNewVehiclesFractionedDuplex2.
                    formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex, txtNumberNewVehiclesFractionedDuplex2);
                }
                catch { formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex = 0; }

            }

            #endregion

            #region Rodoviário 300 páginas

            // Página 1
            formulary.RoadModal300.Burden.FileNameFirstPage = txtBurden300.Text;

            // Página 2
            formulary.RoadModal300.Burden.FileNameSecondPage = txtBurden300_2.Text;

            // The 300-page road section has no second-page tint. Its file names are copied as
            // typed.
            try
            {
                // The first-page limit caps txtDocOrigBurden300Duplex. The second-page limit caps
                // txtDocOrigBurdenDuplex300_2, whose name puts "Duplex" before "300".
                formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigBurden300.Value);
                // Example: 40 stores 40 and caps txtDocOrigBurden300Duplex at 39.
                txtDocOrigBurden300Duplex.MaxValue = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage - 1;
            }
            catch { formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage = 0; }
            // Second-page limit of the 300-page burden form.
            try
            {
                // Read from txtDocOrigBurden300_2. A null Value stores 0.
                formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigBurden300_2.Value);
                // Example: 60 on page 2 caps txtDocOrigBurdenDuplex300_2 at 59.
                txtDocOrigBurdenDuplex300_2.MaxValue = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage - 1;
            }
            catch { formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage = 0; }
            // The duplex values are read after both caps are set.
            try
            {
                // Uses the cap from txtDocOrigBurden300. If the conversion above failed, that cap
                // is still the earlier one.
                formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex, txtDocOrigBurden300Duplex);
            }
            catch { formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex = 0; }
            // Second-page duplex of the 300-page burden form.
            try
            {
                // Checked with txtDocOrigBurdenDuplex300_2.
                formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex, txtDocOrigBurdenDuplex300_2);
            }
            catch { formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex = 0; }

            // Página 1
            formulary.RoadModal300.NewVehicles.FileNameFirstPage = txtNewVehicles300.Text;

            // Página 2
            formulary.RoadModal300.NewVehicles.FileNameSecondPage = txtNewVehicles300_2.Text;

            // For 300-page new vehicles, the document-origin limits come from the txtNumberDocOrig
            // editors.
            try
            {
                // Example: 10 origins on page 1 caps txtNumberDocOrigNewVehicles300_Duplex at 9.
                formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtNumberDocOrigNewVehicles300_1.Value);
                // The duplex editor name ends in _Duplex, with no page digit.
                txtNumberDocOrigNewVehicles300_Duplex.MaxValue = formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage - 1;
            }
            catch { formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage = 0; }
            // Second-page document-origin limit of the 300-page new-vehicles form.
            try
            {
                // Read from txtNumberDocOrigNewVehicles300_2.
                formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtNumberDocOrigNewVehicles300_2.Value);
                // Caps the _Duplex_2 editor, which the page-2 duplex read below uses.
                txtNumberDocOrigNewVehicles300_Duplex_2.MaxValue = formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage - 1;
            }
            catch { formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage = 0; }
            // Here the document-origin duplex values are validated before the vehicle-list limits
            // are read. That still holds the cap-first order, because each pair only uses its own
            // editors.
            try
            {
                // Uses the cap just set from txtNumberDocOrigNewVehicles300_1.
                formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPageDuplex, txtNumberDocOrigNewVehicles300_Duplex);
            }
            catch { formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPageDuplex = 0; }
            // Page-2 document-origin duplex, in its own try.
            try
            {
                // Checked with txtNumberDocOrigNewVehicles300_Duplex_2.
                formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPageDuplex, txtNumberDocOrigNewVehicles300_Duplex_2);
            }
            catch { formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPageDuplex = 0; }
            // Vehicle-list limits and their caps, followed by their duplex values.
            try
            {
                // Vehicle list of the 300-page new-vehicles form. txtNumberNewVehicles300 caps
                // txtNumberNewVehicles300_Duplex.
                formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage = Convert.ToInt32(txtNumberNewVehicles300.Value);
                // Example: 2 vehicles caps the duplex editor at 1.
                txtNumberNewVehicles300_Duplex.MaxValue = formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage - 1;
            }
            catch { formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage = 0; }
            // Second-page vehicle-list limit.
            try
            {
                // A failed conversion stores 0 for this field only.
                formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage = Convert.ToInt32(txtNumberNewVehicles300_2.Value);
                // Caps txtNumberNewVehicles300_Duplex_2.
                txtNumberNewVehicles300_Duplex_2.MaxValue = formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage - 1;
            }
            catch { formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage = 0; }
            // Vehicle-list duplex reads, after both vehicle-list caps.
            try
            {
                // First-page vehicle-list duplex.
                formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPageDuplex, txtNumberNewVehicles300_Duplex);
            }
            catch { formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPageDuplex = 0; }
            // Last read of the 300-page block.
            try
            {
                // Checked with txtNumberNewVehicles300_Duplex_2.
                formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPageDuplex, txtNumberNewVehicles300_Duplex_2);
            }
            catch { formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPageDuplex = 0; }

            #endregion

            #region Ferroviário
            // Rail limits are converted with Convert.ToInt16. A value above 32767 throws an
            // OverflowException, which the catch turns into 0.
            if (formulary.RailRoadModal != null)
            {
                // Página 1
                formulary.RailRoadModal.FileNameFirstPage = txtDangerousBurdenRailRoad.Text;

                // Página 2
                formulary.RailRoadModal.FileNameSecondPage = txtFormularyPatternGeneralRailRoad.Text;
                // Rail keeps the same try pattern as the other modals. Only the conversion width
                // differs.
                try
                {
                    // The page limit is Int16 here, and the cap below is computed from the stored
                    // value. Example: 10 gives a MaxValue of 9.
                    formulary.RailRoadModal.DocOriginNumberItemsFirstPage = Convert.ToInt16(txtDocOrigRailRoad.Value);
                    // The subtraction is done in int, so a stored 0 gives a MaxValue of -1 rather
                    // than wrapping.
                    txtDocOrigRailRoadDuplex.MaxValue = formulary.RailRoadModal.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.RailRoadModal.DocOriginNumberItemsFirstPage = 0; }
                // Second-page rail limit.
                try
                {
                    // Read from txtDocOrigGeneralRailRoad. Its cap goes to
                    // txtDocOrigGeneralRailRoadDuplex.
                    formulary.RailRoadModal.DocOriginNumberItemsSecondPage = Convert.ToInt16(txtDocOrigGeneralRailRoad.Value);
                    // Example: 12 caps txtDocOrigGeneralRailRoadDuplex at 11.
                    txtDocOrigGeneralRailRoadDuplex.MaxValue = formulary.RailRoadModal.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.RailRoadModal.DocOriginNumberItemsSecondPage = 0; }
                // Wagon-list limits per page, capped one below like the document-origin limits.
                try
                {
                    // Example: 40000 wagons overflows Int16 and stores 0, and
                    // txtVagoesFirstPageDuplex keeps its earlier cap because the next line is
                    // skipped.
                    formulary.RailRoadModal.VagoesFirstPage = Convert.ToInt16(txtVagoesFirstPage.Value);
                    // Example: 20 wagons caps txtVagoesFirstPageDuplex at 19.
                    txtVagoesFirstPageDuplex.MaxValue = formulary.RailRoadModal.VagoesFirstPage - 1;
                }
                catch { formulary.RailRoadModal.VagoesFirstPage = 0; }
                // Second-page wagon limit.
                try
                {
                    // Also converted with Convert.ToInt16.
                    formulary.RailRoadModal.VagoesSecondPage = Convert.ToInt16(txtVagoesSecondPage.Value);
                    // Caps txtVagoesSecondPageDuplex.
                    txtVagoesSecondPageDuplex.MaxValue = formulary.RailRoadModal.VagoesSecondPage - 1;
                }
                catch { formulary.RailRoadModal.VagoesSecondPage = 0; }
                // The duplex values are read after all four rail caps are set.
                try
                {
                    // First-page document-origin duplex for rail.
                    formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex, txtDocOrigRailRoadDuplex);
                }
                catch { formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 document-origin duplex, in its own try.
                try
                {
                    // Checked with txtDocOrigGeneralRailRoadDuplex.
                    formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigGeneralRailRoadDuplex);
                }
                catch { formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex = 0; }
                // Wagon duplex reads, after both wagon caps.
                try
                {
                    // Checked with txtVagoesFirstPageDuplex.
                    formulary.RailRoadModal.VagoesFirstPageDuplex = ValidateNumericEditor(formulary.RailRoadModal.VagoesFirstPageDuplex, txtVagoesFirstPageDuplex);
                }
                catch { formulary.RailRoadModal.VagoesFirstPageDuplex = 0; }
                // Last read of the rail block.
                try
                {
                    // Checked with txtVagoesSecondPageDuplex.
                    formulary.RailRoadModal.VagoesSecondPageDuplex = ValidateNumericEditor(formulary.RailRoadModal.VagoesSecondPageDuplex, txtVagoesSecondPageDuplex);
                }
                catch { formulary.RailRoadModal.VagoesSecondPageDuplex = 0; }
            }

            #endregion

            #region Dutoviário

            // Pipeline has only document-origin limits for the two pages.
            if (formulary.WaySewerModal != null)
            {
                // Página 1
                formulary.WaySewerModal.FileNameFirstPage = txtFormularyWaySewerModal.Text;

                // Página 2
                formulary.WaySewerModal.FileNameSecondPage = txtFormularyPatternWaySewerModal.Text;
                try
                {
                    // A non-numeric or DBNull Value stores 0, and the duplex editor keeps its old
                    // cap.
                    formulary.WaySewerModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigWaySewerModal.Value);
                    // Example: a limit of 25 caps txtDocOrigWaySewerModalDuplex at 24.
                    txtDocOrigWaySewerModalDuplex.MaxValue = formulary.WaySewerModal.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.WaySewerModal.DocOriginNumberItemsFirstPage = 0; }
                // Second-page pipeline limit, read from the General editor.
                try
                {
                    // A null Value stores 0 without throwing.
                    formulary.WaySewerModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigGeneralWaySewerModal.Value);
                    // Caps txtDocOrigGeneralWaySewerModalDuplex.
                    txtDocOrigGeneralWaySewerModalDuplex.MaxValue = formulary.WaySewerModal.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.WaySewerModal.DocOriginNumberItemsSecondPage = 0; }
                // Duplex values come after both caps.
                try
                {
                    // First-page pipeline duplex.
                    formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex, txtDocOrigWaySewerModalDuplex);
                }
                catch { formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 pipeline duplex, in its own try.
                try
                {
                    // Checked with txtDocOrigGeneralWaySewerModalDuplex.
                    formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigGeneralWaySewerModalDuplex);
                }
                catch { formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex = 0; }
            }

            #endregion

            #region Aéreo

            // The air modal holds its own page limits plus a nested DangerousBurden block with
            // separate form names.
            if (formulary.PlaneRoadModal != null)
            {
                // Página 1
                formulary.PlaneRoadModal.FileNameFirstPage = txtFormularyPlaneRoadModal.Text;

                // Página 2
                formulary.PlaneRoadModal.FileNameSecondPage = txtFormularyPatternPlaneRoadModal.Text;
                // These are the air form's own limits, separate from those of the dangerous block
                // below.
                try
                {
                    // Example: 7 caps txtDocOrigPlaneRoadModalDuplex at 6.
                    formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigPlaneRoadModal.Value);
                    // Only the air form's own duplex editor is capped here.
                    txtDocOrigPlaneRoadModalDuplex.MaxValue = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage = 0; }
                // Second-page air limit.
                try
                {
                    // Read from txtDocOrigGeneralPlaneRoadModal.
                    formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigGeneralPlaneRoadModal.Value);
                    // Caps txtDocOrigGeneralPlaneRoadModalDuplex.
                    txtDocOrigGeneralPlaneRoadModalDuplex.MaxValue = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage = 0; }
                // Duplex values of the air form, read after its two caps.
                try
                {
                    // First-page duplex of the air form.
                    formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex, txtDocOrigPlaneRoadModalDuplex);
                }
                catch { formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 duplex of the air form, in its own try.
                try
                {
                    // Checked with txtDocOrigGeneralPlaneRoadModalDuplex.
                    formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigGeneralPlaneRoadModalDuplex);
                }
                catch { formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex = 0; }

                // Página 1
                formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage = txtDangerousPlaneFormulary.Text;

                // Página 2
                formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage = txtDangerousPlaneFormulary2.Text;
                // For air, a page-2 dangerous form name tints both page-2 editors, document
                // origins and dangerous products. Road tints only the first.
                if (!String.IsNullOrEmpty(txtDangerousPlaneFormulary2.Text))
                {
                    // Both editors get the same light yellow, made from the RGB values 255, 255,
                    // 192.
                    txtDocOrigDangerousPlane2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                    // The products editor for page 2 is tinted together with the document-origin
                    // editor.
                    txtDangerousDocDangerousPlane2.Appearance.BackColor = Color.FromArgb(255, 255, 192);
                }
                else
                {
                    // Both editors return to white once the page-2 dangerous form name is cleared.
                    txtDocOrigDangerousPlane2.Appearance.BackColor = Color.White;
                    // Reset together with txtDocOrigDangerousPlane2.
                    txtDangerousDocDangerousPlane2.Appearance.BackColor = Color.White;
                }

                // The dangerous air limits follow the road dangerous pattern: two lists, each with
                // a page-1 and page-2 limit and cap.
                try
                {
                    // The dangerous air first-page origin limit comes from
                    // txtDocOrigDangerousPlane, not from txtDocOrigPlaneRoadModal read above.
                    formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigDangerousPlane.Value);
                    // Example: 8 caps txtDocOrigDangerousPlaneDuplex at 7.
                    txtDocOrigDangerousPlaneDuplex.MaxValue = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage = 0; }
                // Page-2 dangerous origin limit, read from the editor tinted above.
                try
                {
                    // DBNull or non-numeric text stores 0 here.
                    formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigDangerousPlane2.Value);
                    // Caps txtDocOrigDangerousPlaneDuplex2.
                    txtDocOrigDangerousPlaneDuplex2.MaxValue = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage = 0; }
                // The air products list is read from the txtDangerousDocDangerousPlane editors.
                try
                {
                    // Example: 3 products caps txtDangerousDocDangerousPlaneDuplex at 2.
                    formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage = Convert.ToInt32(txtDangerousDocDangerousPlane.Value);
                    // A limit of 0 gives this editor a MaxValue of -1.
                    txtDangerousDocDangerousPlaneDuplex.MaxValue = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage - 1;
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage = 0; }
                // Second-page products limit for air.
                try
                {
                    // Read from the page-2 products editor tinted above.
                    formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage = Convert.ToInt32(txtDangerousDocDangerousPlane2.Value);
                    // Caps txtDangerousDocDangerousPlaneDuplex2.
                    txtDangerousDocDangerousPlaneDuplex2.MaxValue = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage - 1;
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage = 0; }
                // The four duplex values come after all four caps of this block.
                try
                {
                    // First-page dangerous origin duplex for air.
                    formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex, txtDocOrigDangerousPlaneDuplex);
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 dangerous origin duplex, in its own try.
                try
                {
                    // Checked with txtDocOrigDangerousPlaneDuplex2.
                    formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex, txtDocOrigDangerousPlaneDuplex2);
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex = 0; }
                // Products duplex reads for air, first page then second.
                try
                {
                    // Checked with txtDangerousDocDangerousPlaneDuplex.
                    formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex, txtDangerousDocDangerousPlaneDuplex);
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex = 0; }
                // Last read of the air block.
                try
                {
                    // Checked with txtDangerousDocDangerousPlaneDuplex2.
                    formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex, txtDangerousDocDangerousPlaneDuplex2);
                }
                catch { formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex = 0; }
            }

            #endregion

            #region Suplementado
            // The supplementary modal limits supplementary-document items and Prest items instead
            // of document origins.
            if (formulary.SupplementedModal != null)
            {
                // Página 1
                formulary.SupplementedModal.FileNameFirstPage = txtFormularySupplemented.Text;

                // Página 2
                formulary.SupplementedModal.FileNameSecondPage = txtFormularyPatternSupplemented.Text;
                // The page-1 limit caps txtDocSupplementedDuplex. The page-2 limit comes from the
                // "General" editor and caps its duplex counterpart.
                try
                {
                    // Example: 9 supplementary documents caps txtDocSupplementedDuplex at 8.
                    formulary.SupplementedModal.DocSupplementedNumberItemsFirstPage = Convert.ToInt32(txtDocSupplemented.Value);
                    // Only the document duplex editor is capped here. Prest caps follow.
                    txtDocSupplementedDuplex.MaxValue = formulary.SupplementedModal.DocSupplementedNumberItemsFirstPage - 1;
                }
                catch { formulary.SupplementedModal.DocSupplementedNumberItemsFirstPage = 0; }
                // Second-page supplementary-document limit.
                try
                {
                    // A null Value stores 0 without throwing.
                    formulary.SupplementedModal.DocSupplementedNumberItemsSecondPage = Convert.ToInt32(txtDocSupplementedGeneral.Value);
                    // Caps txtDocSupplementedGeneralDuplex.
                    txtDocSupplementedGeneralDuplex.MaxValue = formulary.SupplementedModal.DocSupplementedNumberItemsSecondPage - 1;
                }
                catch { formulary.SupplementedModal.DocSupplementedNumberItemsSecondPage = 0; }
                // Prest limits use the same cap rule, one below the page limit.
                try
                {
                    // Example: 5 Prest items caps txtPrestSupplementedDuplex at 4.
                    formulary.SupplementedModal.PrestNumberItemsFirstPage = Convert.ToInt32(txtPrestSupplemented.Value);
                    // The subtraction is plain int arithmetic, so 0 yields -1.
                    txtPrestSupplementedDuplex.MaxValue = formulary.SupplementedModal.PrestNumberItemsFirstPage - 1;
                }
                catch { formulary.SupplementedModal.PrestNumberItemsFirstPage = 0; }
                // Second-page Prest limit.
                try
                {
                    // Read from txtPrestSupplementedGeneral.
                    formulary.SupplementedModal.PrestNumberItemsSecondPage = Convert.ToInt32(txtPrestSupplementedGeneral.Value);
                    // Caps txtPrestSupplementedGeneralDuplex.
                    txtPrestSupplementedGeneralDuplex.MaxValue = formulary.SupplementedModal.PrestNumberItemsSecondPage - 1;
                }
                catch { formulary.SupplementedModal.PrestNumberItemsSecondPage = 0; }
                // Duplex values come after all four caps.
                try
                {
                    // First-page supplementary-document duplex.
                    formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex, txtDocSupplementedDuplex);
                }
                catch { formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex = 0; }
                // Page-2 supplementary-document duplex, in its own try.
                try
                {
                    // Checked with txtDocSupplementedGeneralDuplex.
                    formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex, txtDocSupplementedGeneralDuplex);
                }
                catch { formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex = 0; }
                // Prest duplex reads, after both Prest caps.
                try
                {
                    // Checked with txtPrestSupplementedDuplex.
                    formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex, txtPrestSupplementedDuplex);
                }
                catch { formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex = 0; }
                // Last read of the supplementary block.
                try
                {
                    // Checked with txtPrestSupplementedGeneralDuplex.
                    formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex, txtPrestSupplementedGeneralDuplex);
                }
                catch { formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex = 0; }
            }
            #endregion

            #region Aquaviario

            // The waterway modal has three lists: document origins, containers and NumChMultimodal
            // entries. Each has a page-1 and page-2 limit.
            if (formulary.WayWaterModal != null)
            {
                // Página 1
                formulary.WayWaterModal.FileNameFirstPage = txtFormularyWayWaterModal.Text;

                // Página 2
                formulary.WayWaterModal.FileNameSecondPage = txtFormularyPatternWayWaterModal.Text;
                // Reads the three lists in the order documents, containers, NumChMultimodal,
                // setting each list's pair of caps before moving on.
                try
                {
                    // Example: 14 caps txtDocOrigWayWaterModalDuplex at 13.
                    formulary.WayWaterModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigWayWaterModal.Value);
                    // Caps only the document-origin duplex editor.
                    txtDocOrigWayWaterModalDuplex.MaxValue = formulary.WayWaterModal.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.WayWaterModal.DocOriginNumberItemsFirstPage = 0; }
                // Second-page document-origin limit of waterway.
                try
                {
                    // Read from txtDocOrigGeneralWayWaterModal.
                    formulary.WayWaterModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigGeneralWayWaterModal.Value);
                    // Caps txtDocOrigGeneralWayWaterModalDuplex.
                    txtDocOrigGeneralWayWaterModalDuplex.MaxValue = formulary.WayWaterModal.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.WayWaterModal.DocOriginNumberItemsSecondPage = 0; }
                // Container limits cap their own duplex editors, one below.
                try
                {
                    // Example: 12 containers on page 1 caps txtDocContainersWayWaterModalDuplex at
                    // 11.
                    formulary.WayWaterModal.NumDocContainersFirstPage = Convert.ToInt32(txtDocContainersWayWaterModal.Value);
                    // A stored 0 from a null Value gives -1 here.
                    txtDocContainersWayWaterModalDuplex.MaxValue = formulary.WayWaterModal.NumDocContainersFirstPage - 1;
                }
                catch { formulary.WayWaterModal.NumDocContainersFirstPage = 0; }
                // Second-page container limit.
                try
                {
                    // A failed conversion zeroes only NumDocContainersSecondPage.
                    formulary.WayWaterModal.NumDocContainersSecondPage = Convert.ToInt32(txtDocContainersGeneralWayWaterModal.Value);
                    // Caps txtDocContainersGeneralWayWaterModalDuplex.
                    txtDocContainersGeneralWayWaterModalDuplex.MaxValue = formulary.WayWaterModal.NumDocContainersSecondPage - 1;
                }
                catch { formulary.WayWaterModal.NumDocContainersSecondPage = 0; }
                // NumChMultimodal limits. Example: 5 per page allows at most 4 in duplex.
                try
                {
                    // First-page NumChMultimodal limit.
                    formulary.WayWaterModal.NumChMultimodalInFirstPage = Convert.ToInt32(txtWayWaterModalChMultimodalFirstPage.Value);
                    txtWayWaterModalChMultimodalFirstPageDuplex.MaxValue = formulary.WayWaterModal.NumChMultimodalInFirstPage - 1;
                }
                catch { formulary.WayWaterModal.NumChMultimodalInFirstPage = 0; }
                // Second-page NumChMultimodal limit.
                try
                {
                    // Read from txtWayWaterModalChMultimodalSecondPage.
                    formulary.WayWaterModal.NumChMultimodalInSecondPage = Convert.ToInt32(txtWayWaterModalChMultimodalSecondPage.Value);
                    // Caps txtWayWaterModalChMultimodalSecondPageDuplex.
                    txtWayWaterModalChMultimodalSecondPageDuplex.MaxValue = formulary.WayWaterModal.NumChMultimodalInSecondPage - 1;
                }
                catch { formulary.WayWaterModal.NumChMultimodalInSecondPage = 0; }
                // NumChMultimodal duplex values are read first here. All six caps are already set
                // at this point, so the order among these duplex reads does not matter.
                try
                {
                    // Checked with txtWayWaterModalChMultimodalFirstPageDuplex.
                    formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex = ValidateNumericEditor(formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex, txtWayWaterModalChMultimodalFirstPageDuplex);
                }
                catch { formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex = 0; }
                // Page-2 NumChMultimodal duplex, in its own try.
                try
                {
                    // Checked with txtWayWaterModalChMultimodalSecondPageDuplex.
                    formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex = ValidateNumericEditor(formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex, txtWayWaterModalChMultimodalSecondPageDuplex);
                }
                catch { formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex = 0; }
                // Document-origin duplex reads of waterway.
                try
                {
                    // Checked with txtDocOrigWayWaterModalDuplex.
                    formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex, txtDocOrigWayWaterModalDuplex);
                }
                catch { formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex = 0; }
                // Page-2 document-origin duplex.
                try
                {
                    // Checked with txtDocOrigGeneralWayWaterModalDuplex.
                    formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigGeneralWayWaterModalDuplex);
                }
                catch { formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex = 0; }
                // Container duplex reads, the last of the waterway block.
                try
                {
                    // Checked with txtDocContainersWayWaterModalDuplex.
                    formulary.WayWaterModal.NumDocContainersFirstPageDuplex = ValidateNumericEditor(formulary.WayWaterModal.NumDocContainersFirstPageDuplex, txtDocContainersWayWaterModalDuplex);
                }
                catch { formulary.WayWaterModal.NumDocContainersFirstPageDuplex = 0; }
                // Page-2 container duplex, in its own try.
                try
                {
                    // Checked with txtDocContainersGeneralWayWaterModalDuplex.
                    formulary.WayWaterModal.NumDocContainersSecondPageDuplex = ValidateNumericEditor(formulary.WayWaterModal.NumDocContainersSecondPageDuplex, txtDocContainersGeneralWayWaterModalDuplex);
                }
                catch { formulary.WayWaterModal.NumDocContainersSecondPageDuplex = 0; }
            }

            #endregion

            #region Multimodal

            // Multimodal has only document-origin limits for the two pages.
            if (formulary.MultiModal != null)
            {
                // Página 1
                formulary.MultiModal.FileNameFirstPage = txtFormularyMultiModal.Text;

                // Página 2
                formulary.MultiModal.FileNameSecondPage = txtFormularyPatternMultiModal.Text;
                // Same rule as elsewhere: a failed conversion stores 0 and leaves the duplex cap
                // unchanged.
                try
                {
                    // Example: 20 caps txtDocOrigMultiModalDuplex at 19.
                    formulary.MultiModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigMultiModal.Value);
                    // A limit of 1 gives this editor a MaxValue of 0.
                    txtDocOrigMultiModalDuplex.MaxValue = formulary.MultiModal.DocOriginNumberItemsFirstPage - 1;
                }
                catch { formulary.MultiModal.DocOriginNumberItemsFirstPage = 0; }
                // Second-page multimodal limit.
                try
                {
                    // Read from txtDocOrigGeneralMultiModal. A null Value stores 0.
                    formulary.MultiModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigGeneralMultiModal.Value);
                    // Caps txtDocOrigGeneralMultiModalDuplex.
                    txtDocOrigGeneralMultiModalDuplex.MaxValue = formulary.MultiModal.DocOriginNumberItemsSecondPage - 1;
                }
                catch { formulary.MultiModal.DocOriginNumberItemsSecondPage = 0; }
                // Duplex values come after both caps.
                try
                {
                    // First-page multimodal duplex.
                    formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex, txtDocOrigMultiModalDuplex);
                }
                catch { formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex = 0; }
                // The last duplex read before Validation() decides whether saving is enabled.
                try
                {
                    // Checked with txtDocOrigGeneralMultiModalDuplex.
                    formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigGeneralMultiModalDuplex);
                }
                catch { formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex = 0; }
            }

            #endregion

            // Habilitando o botão de salvar
            btnSave.Enabled = Validation();
        }

        #endregion
    }
}
