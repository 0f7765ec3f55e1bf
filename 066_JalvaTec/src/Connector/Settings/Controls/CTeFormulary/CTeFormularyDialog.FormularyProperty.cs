/*
 * Loads a FormularyCTe into the dialog. The setter stores the object, then copies its identity,
 * its automatic fields and each transport modal's print-template settings into the matching
 * editors, one assignment per control. Data only moves from the object to the controls; nothing
 * here reads a control back into the object. The fill runs between raising and lowering the shared
 * setting flag, and DoOperation is called after that, so the order raise, fill, lower, DoOperation
 * has to be kept. Three display rules recur: numeric editors take the count unchanged or 0, duplex
 * text boxes show a positive count as text or stay blank, and a few text boxes fall back to "0".
 */
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.Formularies.CTe;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.eForms.DataServices.XmlData.IO.Enumerators;
using JalvaTec.Connector.Settings.Controls.Misc;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.Impressions.Services.Templates;
using JalvaTec.eForms.DataServices.Impressions.Printing;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals.CTes.RailRoad;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals.CTes;
namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        /// <summary>
        /// The getter returns the same object the setter stored, not a copy. Assigning this
        /// property refills every control in the dialog from that object.
        /// </summary>
        public FormularyCTe Formulary
        {
            get
            {
                // Hands back the stored reference itself. A caller that changes it changes what
                // this dialog holds, and nothing typed into the controls is written into it by
                // this getter.
                return this.formulary;
            }
            // The incoming value must be non-null and must carry a non-null Config and
            // RoadModal300, because each is dereferenced with no check. Every other modal and road
            // sub-object may be null, and each of those falls back to blank or 0.
            set
            {
                // The flag stays raised while the controls are filled one by one, and it is
                // lowered before DoOperation runs. Any code that checks it can therefore tell a
                // load apart from a user edit. Keep it raised across every assignment below.
                setting = true;

                // The field is replaced before any control is touched, so each read below comes
                // from the new object. The only exceptions are the two water multimodal editors,
                // which can keep their old Value.
                this.formulary = value;

                // An Id of -1 is shown as an empty box rather than "-1". For example, a formulary
                // with Id 7 shows "7".
                this.txtId.Text = this.formulary.Id == -1 ? "" : this.formulary.Id.ToString();

                // SettingsName is copied as it is, with no trimming or empty check, so the name
                // box shows exactly what the configuration holds.
                this.txtName.Text = this.formulary.Config.SettingsName;

                // A copy count of zero is shown as blank, so an empty box and 0 mean the same
                // thing when loading.
                this.txtNPrintContingency.Text = this.formulary.ContingencyCopiesQuantity == 0 ? string.Empty : this.formulary.ContingencyCopiesQuantity.ToString();

                // The grid is cleared before the rows are added. Without this, assigning a second
                // formulary would append its automatic fields after those of the first, leaving
                // duplicate or stale rows.
                this.dtAutomaticFields.Rows.Clear();

                // One grid row is added per automatic field, in the order of the collection. An
                // empty collection leaves the grid empty.
                foreach (AutomaticField automaticField in this.formulary.Config.AutomaticFields)
                {
                    // Row values are matched to the table's columns by position. The first column
                    // receives Name and the second receives Value, so reordering those columns
                    // would swap the two.
                    this.dtAutomaticFields.Rows.Add(new object[] { automaticField.Name, automaticField.Value });
                }

                #region Modals

                #region Normal

                // For the road modal, only the second-page template and its counts come from
                // RoadModal itself. The first page is set per burden type below.
                this.txtFormularyPatternGeneral.Text = this.formulary.RoadModal != null
                    ? formulary.RoadModal.FileNameSecondPage
                    : string.Empty;

                // Numeric editors fall back to 0 when the modal is absent, while duplex text boxes
                // fall back to blank.
                this.txtDocOrigGeneral.Value = this.formulary.RoadModal != null
                    ? this.formulary.RoadModal.DocOriginNumberItemsSecondPage
                    : 0;

                // Duplex counts use text boxes rather than numeric editors, so a value of 0 or
                // less is shown as blank rather than "0". For example, a duplex count of 3 shows
                // "3", and 0 shows "".
                this.txtDocOrigGeneralDuplex.Text = this.formulary.RoadModal != null && this.formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // From here on, each road sub-object (FractionedBurden and the others) is checked
                // through RoadModal?., so a null RoadModal counts as a null sub-object. A null
                // sub-object gives blank file names, 0 counts and blank duplex boxes.
                this.txtFractionedBurden.Text = this.formulary.RoadModal?.FractionedBurden != null
                    ? this.formulary.RoadModal.FractionedBurden.FileNameFirstPage
                    : string.Empty;

                // This is the second-page template of the fractioned burden. The first-page and
                // second-page file names go into separate boxes, so each page can name its own
                // file.
                this.txtFractionedBurden2.Text = this.formulary.RoadModal?.FractionedBurden != null
                    ? this.formulary.RoadModal.FractionedBurden.FileNameSecondPage
                    : string.Empty;

                // This first-page count is assigned unchanged, with no > 0 filter, unlike the
                // duplex boxes. A stored 5 gives 5, a stored 0 gives 0, and 0 is also the value
                // when FractionedBurden is null.
                this.txtDocOrigFractionedBurden.Value = this.formulary.RoadModal?.FractionedBurden != null
                    ? this.formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page count follows the same rule. It is taken as it is, and replaced
                // by 0 only when FractionedBurden is missing.
                this.txtDocOrigFractionedBurden2.Value = this.formulary.RoadModal?.FractionedBurden != null
                    ? this.formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage
                    : 0;

                // The && short-circuits, so the duplex count is read only when FractionedBurden
                // exists. For example, a count of 2 shows "2", while 0 or -1 both show "".
                this.txtDocOrigFractionedBurdenDuplex.Text = this.formulary.RoadModal?.FractionedBurden != null && this.formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // Because anything not above zero turns into "", this box cannot tell a stored 0
                // from a stored negative count.
                this.txtDocOrigFractionedBurdenDuplex2.Text = this.formulary.RoadModal?.FractionedBurden != null && this.formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // This closed-burden block fills two template files, two document-origin counts
                // and two duplex counts. It follows the same null and zero rules as the fractioned
                // block above.
                this.txtClosedBurden.Text = this.formulary.RoadModal?.ClosedBurden != null
                    ? this.formulary.RoadModal.ClosedBurden.FileNameFirstPage
                    : string.Empty;

                // The null check is repeated on every line instead of once per block. Any new
                // closed-burden control therefore needs its own RoadModal?.ClosedBurden test.
                this.txtClosedBurden2.Text = this.formulary.RoadModal?.ClosedBurden != null
                    ? this.formulary.RoadModal.ClosedBurden.FileNameSecondPage
                    : string.Empty;

                // This first-page document-origin count goes to a numeric editor, so an absent
                // ClosedBurden shows 0 here while the duplex boxes below stay blank.
                this.txtDocOrigClosedBurden.Value = this.formulary.RoadModal?.ClosedBurden != null
                    ? this.formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage
                    : 0;

                // In the road blocks, a trailing 2 on a control name marks the second page. Here
                // that is DocOriginNumberItemsSecondPage of ClosedBurden.
                this.txtDocOrigClosedBurden2.Value = this.formulary.RoadModal?.ClosedBurden != null
                    ? this.formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page duplex count of the closed burden shows as text only when it is
                // above zero. A value of 1 shows "1".
                this.txtDocOrigClosedBurdenDuplex.Text = this.formulary.RoadModal?.ClosedBurden != null && this.formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // This is the second-page duplex count, read only after ClosedBurden is known to
                // be non-null.
                this.txtDocOrigClosedBurdenDuplex2.Text = this.formulary.RoadModal?.ClosedBurden != null && this.formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // Dangerous burden adds a dangerous-products count per page, plus its duplex
                // variants, on top of the document-origin counts.
                this.txtDangerousBurden.Text = this.formulary.RoadModal?.DangerousBurden != null
                    ? this.formulary.RoadModal.DangerousBurden.FileNameFirstPage
                    : string.Empty;

                // This is the second-page template of the dangerous burden, and it is blank when
                // DangerousBurden or RoadModal is null.
                this.txtDangerousBurden2.Text = this.formulary.RoadModal?.DangerousBurden != null
                    ? this.formulary.RoadModal.DangerousBurden.FileNameSecondPage
                    : string.Empty;

                // This first-page document-origin count is assigned without a > 0 filter, as in
                // the other road numeric editors.
                this.txtDocOrigDangerousBurden.Value = this.formulary.RoadModal?.DangerousBurden != null
                    ? this.formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage
                    : 0;

                // This second-page document-origin count falls back to 0 when DangerousBurden is
                // absent.
                this.txtDocOrigDangerousBurden2.Value = this.formulary.RoadModal?.DangerousBurden != null
                    ? this.formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage
                    : 0;

                // Dangerous-products counts per page use numeric editors and show 0 when the
                // burden is absent.
                this.txtDangerousProducts.Value = this.formulary.RoadModal?.DangerousBurden != null
                    ? this.formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage
                    : 0;

                // This second-page dangerous-products count is assigned as it is. For example, 3
                // gives 3, and a missing burden gives 0.
                this.txtDangerousProducts2.Value = this.formulary.RoadModal?.DangerousBurden != null
                    ? this.formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage
                    : 0;

                // The first-page duplex document-origin count follows the blank-when-not-positive
                // rule of every road duplex box.
                this.txtDocOrigDangerousBurdenDuplex.Text = this.formulary.RoadModal?.DangerousBurden != null && this.formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex document-origin count of the dangerous burden follows the
                // same rule.
                this.txtDocOrigDangerousBurdenDuplex2.Text = this.formulary.RoadModal?.DangerousBurden != null && this.formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // As with the other duplex boxes, a dangerous-products duplex count of zero or
                // below is shown as blank.
                this.txtDangerousProductsDuplex.Text = this.formulary.RoadModal?.DangerousBurden != null && this.formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // This second-page dangerous-products duplex count shows "" for 0, so a cleared
                // box and a stored zero look alike.
                this.txtDangerousProductsDuplex2.Text = this.formulary.RoadModal?.DangerousBurden != null && this.formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // Fractioned dangerous burden mirrors the dangerous burden block field for field,
                // using its own controls.
                this.txtFractionedDangerousBurden.Text = this.formulary.RoadModal?.FractionedDangerousBurden != null
                    ? this.formulary.RoadModal.FractionedDangerousBurden.FileNameFirstPage
                    : string.Empty;

                // The second-page template of the fractioned dangerous burden is read only through
                // RoadModal?.FractionedDangerousBurden.
                this.txtFractionedDangerousBurden2.Text = this.formulary.RoadModal?.FractionedDangerousBurden != null
                    ? this.formulary.RoadModal.FractionedDangerousBurden.FileNameSecondPage
                    : string.Empty;

                // This first-page document-origin count goes to a numeric editor, or 0 when the
                // sub-object is missing.
                this.txtDocOrigFractionedDangerousBurden.Value = this.formulary.RoadModal?.FractionedDangerousBurden != null
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage
                    : 0;

                // This second-page document-origin count has the same 0 fallback.
                this.txtDocOrigFractionedDangerousBurden2.Value = this.formulary.RoadModal?.FractionedDangerousBurden != null
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page dangerous-products count is taken unchanged, with no > 0 filter.
                this.txtFractionedDangerousProducts.Value = this.formulary.RoadModal?.FractionedDangerousBurden != null
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage
                    : 0;

                // The second-page dangerous-products count is taken unchanged as well.
                this.txtFractionedDangerousProducts2.Value = this.formulary.RoadModal?.FractionedDangerousBurden != null
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage
                    : 0;

                // The first-page duplex document-origin count is blank unless it is above zero. A
                // value of 4 shows "4".
                this.txtDocOrigFractionedDangerousBurdenDuplex.Text = this.formulary.RoadModal?.FractionedDangerousBurden != null && this.formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex document-origin count is blank unless it is positive.
                this.txtDocOrigFractionedDangerousBurdenDuplex2.Text = this.formulary.RoadModal?.FractionedDangerousBurden != null && this.formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The first-page dangerous-products duplex count is blank for zero or below.
                this.txtFractionedDangerousProductsDuplex.Text = this.formulary.RoadModal?.FractionedDangerousBurden != null && this.formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page dangerous-products duplex count is blank for zero or below.
                this.txtFractionedDangerousProductsDuplex2.Text = this.formulary.RoadModal?.FractionedDangerousBurden != null && this.formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // New-vehicle templates carry a new-vehicles count per page in addition to the
                // document-origin counts.
                this.txtNewVehiclesClosed.Text = this.formulary.RoadModal?.NewVehiclesClosed != null
                    ? this.formulary.RoadModal.NewVehiclesClosed.FileNameFirstPage
                    : string.Empty;

                // This is the second-page template for closed new vehicles, blank when
                // NewVehiclesClosed or RoadModal is null.
                this.txtNewVehiclesClosed2.Text = this.formulary.RoadModal?.NewVehiclesClosed != null
                    ? this.formulary.RoadModal.NewVehiclesClosed.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is assigned as it is, or 0.
                this.txtDocOrigNewVehiclesClosed.Value = this.formulary.RoadModal?.NewVehiclesClosed != null
                    ? this.formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count is assigned as it is, or 0.
                this.txtDocOrigNewVehiclesClosed2.Value = this.formulary.RoadModal?.NewVehiclesClosed != null
                    ? this.formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page new-vehicles count goes to a numeric editor. Unlike RoadModal300,
                // which uses text boxes that fall back to "0" for this kind of count, an absent
                // object gives the number 0 here.
                this.txtNumberNewVehiclesClosed.Value = this.formulary.RoadModal?.NewVehiclesClosed != null
                    ? this.formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage
                    : 0;

                // The second-page new-vehicles count has the same numeric 0 fallback.
                this.txtNumberNewVehiclesClosed2.Value = this.formulary.RoadModal?.NewVehiclesClosed != null
                    ? this.formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage
                    : 0;

                // The first-page duplex document-origin count is shown only when it is above zero.
                this.txtDocOrigNewVehiclesClosedDuplex.Text = this.formulary.RoadModal?.NewVehiclesClosed != null && this.formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex document-origin count is shown only when it is above
                // zero.
                this.txtDocOrigNewVehiclesClosedDuplex2.Text = this.formulary.RoadModal?.NewVehiclesClosed != null && this.formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The first-page duplex new-vehicles count turns zero and negatives into "". For
                // example, 2 shows "2".
                this.txtNumberNewVehiclesClosedDuplex.Text = this.formulary.RoadModal?.NewVehiclesClosed != null && this.formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex new-vehicles count follows the same blank rule.
                this.txtNumberNewVehiclesClosedDuplex2.Text = this.formulary.RoadModal?.NewVehiclesClosed != null && this.formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The fractioned new-vehicles block mirrors the closed new-vehicles block.
                this.txtNewVehiclesFractioned.Text = this.formulary.RoadModal?.NewVehiclesFractioned != null
                    ? this.formulary.RoadModal.NewVehiclesFractioned.FileNameFirstPage
                    : string.Empty;

                // This is the second-page template for fractioned new vehicles, checked through
                // RoadModal?.NewVehiclesFractioned.
                this.txtNewVehiclesFractioned2.Text = this.formulary.RoadModal?.NewVehiclesFractioned != null
                    ? this.formulary.RoadModal.NewVehiclesFractioned.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is assigned unchanged, with 0 when the
                // sub-object is missing.
                this.txtDocOrigNewVehiclesFractioned.Value = this.formulary.RoadModal?.NewVehiclesFractioned != null
                    ? this.formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count is assigned unchanged, with 0 when the
                // sub-object is missing.
                this.txtDocOrigNewVehiclesFractioned2.Value = this.formulary.RoadModal?.NewVehiclesFractioned != null
                    ? this.formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page new-vehicles count goes to a numeric editor with a 0 fallback.
                this.txtNumberNewVehiclesFractioned.Value = this.formulary.RoadModal?.NewVehiclesFractioned != null
                    ? this.formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage
                    : 0;

                // The second-page new-vehicles count goes to a numeric editor with a 0 fallback.
                this.txtNumberNewVehiclesFractioned2.Value = this.formulary.RoadModal?.NewVehiclesFractioned != null
                    ? this.formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage
                    : 0;

                // The first-page duplex document-origin count is blank unless it is positive.
                this.txtDocOrigNewVehiclesFractionedDuplex.Text = this.formulary.RoadModal?.NewVehiclesFractioned != null && this.formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex document-origin count is blank unless it is positive.
                this.txtDocOrigNewVehiclesFractionedDuplex2.Text = this.formulary.RoadModal?.NewVehiclesFractioned != null && this.formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The first-page duplex new-vehicles count shows "" for 0, and for example "5" for
                // 5.
                this.txtNumberNewVehiclesFractionedDuplex.Text = this.formulary.RoadModal?.NewVehiclesFractioned != null && this.formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex new-vehicles count ends the road block, using the same
                // blank rule.
                this.txtNumberNewVehiclesFractionedDuplex2.Text = this.formulary.RoadModal?.NewVehiclesFractioned != null && this.formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                #endregion

                #region 300

                // RoadModal300 is dereferenced directly, and only its Burden and NewVehicles
                // members are checked for null.
                this.txtBurden300.Text = this.formulary.RoadModal300.Burden != null
                    ? this.formulary.RoadModal300.Burden.FileNameFirstPage
                    : string.Empty;

                // This is the second-page template of the 300 burden. Like every line in this
                // region, it reads RoadModal300 with no ?. operator.
                this.txtBurden300_2.Text = this.formulary.RoadModal300.Burden != null
                    ? this.formulary.RoadModal300.Burden.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is taken unchanged, or 0 when Burden is
                // null.
                this.txtDocOrigBurden300.Value = this.formulary.RoadModal300.Burden != null
                    ? this.formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count is taken unchanged, or 0 when Burden is
                // null.
                this.txtDocOrigBurden300_2.Value = this.formulary.RoadModal300.Burden != null
                    ? this.formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage
                    : 0;

                // This first-page duplex count uses the blank-when-not-positive rule, while the
                // NewVehicles duplex counts in this same region use numeric editors.
                this.txtDocOrigBurden300Duplex.Text = this.formulary.RoadModal300.Burden != null && this.formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // Its control is named txtDocOrigBurdenDuplex300_2, with Duplex before 300, unlike
                // its first-page partner txtDocOrigBurden300Duplex.
                this.txtDocOrigBurdenDuplex300_2.Text = this.formulary.RoadModal300.Burden != null && this.formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // Burden and NewVehicles are checked separately, so one can show values while the
                // other is blank.
                this.txtNewVehicles300.Text = this.formulary.RoadModal300.NewVehicles != null
                    ? this.formulary.RoadModal300.NewVehicles.FileNameFirstPage
                    : string.Empty;

                // This is the second-page template of the 300 new-vehicles set.
                this.txtNewVehicles300_2.Text = this.formulary.RoadModal300.NewVehicles != null
                    ? this.formulary.RoadModal300.NewVehicles.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count of NewVehicles is assigned unchanged, with
                // 0 when NewVehicles is null.
                this.txtNumberDocOrigNewVehicles300_1.Value = this.formulary.RoadModal300.NewVehicles != null
                    ? this.formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count of NewVehicles is assigned unchanged, with
                // 0 when NewVehicles is null.
                this.txtNumberDocOrigNewVehicles300_2.Value = this.formulary.RoadModal300.NewVehicles != null
                    ? this.formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage
                    : 0;

                // Unlike the other modals, the duplex document-origin counts here go into numeric
                // editors. They therefore show 0 rather than blank when the value is absent.
                this.txtNumberDocOrigNewVehicles300_Duplex.Value = this.formulary.RoadModal300.NewVehicles != null
                    ? this.formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPageDuplex
                    : 0;

                // This second-page duplex count is assigned with no > 0 filter, because it goes to
                // a numeric editor.
                this.txtNumberDocOrigNewVehicles300_Duplex_2.Value = this.formulary.RoadModal300.NewVehicles != null
                    ? this.formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPageDuplex
                    : 0;

                // New-vehicle counts here go into text boxes but fall back to the string "0", not
                // blank. For example, a count of 0 or a missing NewVehicles object shows "0", and
                // a count of 4 shows "4".
                this.txtNumberNewVehicles300.Text = this.formulary.RoadModal300.NewVehicles != null && this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage > 0
                    ? this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage.ToString()
                    : "0";

                // This is the second-page new-vehicles count as text. A stored -2 also shows "0",
                // because only values above zero are written out.
                this.txtNumberNewVehicles300_2.Text = this.formulary.RoadModal300.NewVehicles != null && this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage > 0
                    ? this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage.ToString()
                    : "0";

                // The first-page duplex new-vehicles count shows "0" for missing, zero or negative
                // values.
                this.txtNumberNewVehicles300_Duplex.Text = this.formulary.RoadModal300.NewVehicles != null && this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPageDuplex > 0
                    ? this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPageDuplex.ToString()
                    : "0";

                // The second-page duplex new-vehicles count shows "0" for missing, zero or
                // negative values.
                this.txtNumberNewVehicles300_Duplex_2.Text = this.formulary.RoadModal300.NewVehicles != null && this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPageDuplex > 0
                    ? this.formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPageDuplex.ToString()
                    : "0";

                #endregion

                #region Rail road

                // The rail first-page template goes into txtDangerousBurdenRailRoad, and the
                // second page goes into txtFormularyPatternGeneralRailRoad.
                this.txtDangerousBurdenRailRoad.Text = this.formulary.RailRoadModal != null ? this.formulary.RailRoadModal.FileNameFirstPage : string.Empty;
                // Each rail line tests only RailRoadModal, since the rail values sit directly on
                // it rather than on a sub-object.
                this.txtFormularyPatternGeneralRailRoad.Text = this.formulary.RailRoadModal != null ? this.formulary.RailRoadModal.FileNameSecondPage : string.Empty;

                // This first-page document-origin count is assigned unchanged, or 0 when there is
                // no rail modal.
                this.txtDocOrigRailRoad.Value = this.formulary.RailRoadModal != null ? this.formulary.RailRoadModal.DocOriginNumberItemsFirstPage : 0;
                // In the rail, waterway, air, supplemented, water and multimodal blocks, controls
                // named General or Pattern hold the second page.
                this.txtDocOrigGeneralRailRoad.Value = this.formulary.RailRoadModal != null ? this.formulary.RailRoadModal.DocOriginNumberItemsSecondPage : 0;

                // Wagon counts per page are read the same way as the document-origin counts: 0
                // when the rail modal is absent.
                this.txtVagoesFirstPage.Value = this.formulary.RailRoadModal != null ? this.formulary.RailRoadModal.VagoesFirstPage : 0;
                // The second-page wagon count is assigned unchanged, or 0.
                this.txtVagoesSecondPage.Value = this.formulary.RailRoadModal != null ? this.formulary.RailRoadModal.VagoesSecondPage : 0;

                // Rail duplex counts, including wagons, are blank when they are zero or less.
                this.txtDocOrigRailRoadDuplex.Text = this.formulary.RailRoadModal != null && this.formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex > 0 ? this.formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex.ToString() : string.Empty;
                // The second-page duplex document-origin count is blank unless it is above zero.
                this.txtDocOrigGeneralRailRoadDuplex.Text = this.formulary.RailRoadModal != null && this.formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex > 0 ? this.formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex.ToString() : string.Empty;

                // The first-page duplex wagon count shows, for example, "6" for 6, and "" for 0.
                this.txtVagoesFirstPageDuplex.Text = this.formulary.RailRoadModal != null && this.formulary.RailRoadModal.VagoesFirstPageDuplex > 0 ? this.formulary.RailRoadModal.VagoesFirstPageDuplex.ToString() : string.Empty;
                // The second-page duplex wagon count follows the same blank rule.
                this.txtVagoesSecondPageDuplex.Text = this.formulary.RailRoadModal != null && this.formulary.RailRoadModal.VagoesSecondPageDuplex > 0 ? this.formulary.RailRoadModal.VagoesSecondPageDuplex.ToString() : string.Empty;

                #endregion

                #region WaySewerModal

                // The waterway modal here exposes the same file and document-origin set as the
                // other modals. Its duplex values are blank when zero.
                this.txtFormularyWaySewerModal.Text = this.formulary.WaySewerModal != null
                    ? this.formulary.WaySewerModal.FileNameFirstPage
                    : string.Empty;

                // This second-page template goes to the Pattern box, and the first page goes to
                // txtFormularyWaySewerModal.
                this.txtFormularyPatternWaySewerModal.Text = this.formulary.WaySewerModal != null
                    ? this.formulary.WaySewerModal.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is assigned unchanged, or 0 when
                // WaySewerModal is null.
                this.txtDocOrigWaySewerModal.Value = this.formulary.WaySewerModal != null
                    ? this.formulary.WaySewerModal.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page count fills the General editor.
                this.txtDocOrigGeneralWaySewerModal.Value = this.formulary.WaySewerModal != null
                    ? this.formulary.WaySewerModal.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page duplex count is shown only when it is above zero.
                this.txtDocOrigWaySewerModalDuplex.Text = this.formulary.WaySewerModal != null && this.formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex count is shown only when it is above zero.
                this.txtDocOrigGeneralWaySewerModalDuplex.Text = this.formulary.WaySewerModal != null && this.formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                #endregion

                #region PlaneRoadModal

                // The air modal's own fields are checked against a null PlaneRoadModal.
                this.txtFormularyPlaneRoadModal.Text = this.formulary.PlaneRoadModal != null
                    ? this.formulary.PlaneRoadModal.FileNameFirstPage
                    : string.Empty;

                // This is the second-page air template, blank when PlaneRoadModal is null.
                this.txtFormularyPatternPlaneRoadModal.Text = this.formulary.PlaneRoadModal != null
                    ? this.formulary.PlaneRoadModal.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is assigned unchanged, or 0.
                this.txtDocOrigPlaneRoadModal.Value = this.formulary.PlaneRoadModal != null
                    ? this.formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count is assigned unchanged, or 0.
                this.txtDocOrigGeneralPlaneRoadModal.Value = this.formulary.PlaneRoadModal != null
                    ? this.formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page duplex count of the air modal itself is blank unless positive,
                // unlike the dangerous-goods duplex counts further down.
                this.txtDocOrigPlaneRoadModalDuplex.Text = this.formulary.PlaneRoadModal != null && this.formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex count of the air modal is blank unless positive.
                this.txtDocOrigGeneralPlaneRoadModalDuplex.Text = this.formulary.PlaneRoadModal != null && this.formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The dangerous-goods part is checked through PlaneRoadModal?., so a null
                // PlaneRoadModal leaves it blank as well.
                this.txtDangerousPlaneFormulary.Text = this.formulary.PlaneRoadModal?.DangerousBurden != null
                    ? this.formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage
                    : string.Empty;

                // PlaneRoadModal can be present with a null DangerousBurden. In that case the air
                // template boxes fill while these dangerous boxes stay blank.
                this.txtDangerousPlaneFormulary2.Text = this.formulary.PlaneRoadModal?.DangerousBurden != null
                    ? this.formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage
                    : string.Empty;

                // The first-page dangerous document-origin count is assigned unchanged, or 0.
                this.txtDocOrigDangerousPlane.Value = this.formulary.PlaneRoadModal?.DangerousBurden != null
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page dangerous document-origin count is assigned unchanged, or 0.
                this.txtDocOrigDangerousPlane2.Value = this.formulary.PlaneRoadModal?.DangerousBurden != null
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage
                    : 0;

                // These duplex document-origin counts use numeric editors and fall back to 0.
                this.txtDocOrigDangerousPlaneDuplex.Value = this.formulary.PlaneRoadModal?.DangerousBurden != null
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex
                    : 0;

                // This second-page duplex count is assigned as it is, with no > 0 filter.
                this.txtDocOrigDangerousPlaneDuplex2.Value = this.formulary.PlaneRoadModal?.DangerousBurden != null
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex
                    : 0;

                // Dangerous-products counts for air are text boxes that fall back to "0" rather
                // than blank. This matches the new-vehicles counts of RoadModal300.
                this.txtDangerousDocDangerousPlane.Text = this.formulary.PlaneRoadModal?.DangerousBurden != null && this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage > 0
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage.ToString()
                    : "0";

                // The second-page dangerous-products count shows "0" both when it is missing and
                // when it is stored as 0.
                this.txtDangerousDocDangerousPlane2.Text = this.formulary.PlaneRoadModal?.DangerousBurden != null && this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage > 0
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage.ToString()
                    : "0";

                // The first-page duplex dangerous-products count shows, for example, "3" for 3,
                // and "0" for 0 or below.
                this.txtDangerousDocDangerousPlaneDuplex.Text = this.formulary.PlaneRoadModal?.DangerousBurden != null && this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex > 0
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex.ToString()
                    : "0";

                // The second-page duplex dangerous-products count shows "0" for missing, zero or
                // negative values.
                this.txtDangerousDocDangerousPlaneDuplex2.Text = this.formulary.PlaneRoadModal?.DangerousBurden != null && this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex > 0
                    ? this.formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex.ToString()
                    : "0";

                #endregion

                #region Supplemented

                // Supplementary templates count supplemented documents and services per page
                // instead of document-origin items.
                this.txtFormularySupplemented.Text = this.formulary.SupplementedModal != null
                    ? this.formulary.SupplementedModal.FileNameFirstPage
                    : string.Empty;

                // This is the second-page supplementary template, blank when SupplementedModal is
                // null.
                this.txtFormularyPatternSupplemented.Text = this.formulary.SupplementedModal != null
                    ? this.formulary.SupplementedModal.FileNameSecondPage
                    : string.Empty;

                // Both per-page counts fall back to 0, and their duplex variants fall back to
                // blank.
                this.txtDocSupplemented.Value = this.formulary.SupplementedModal != null
                    ? this.formulary.SupplementedModal.DocSupplementedNumberItemsFirstPage
                    : 0;

                // The second-page supplemented-documents count goes to the General editor.
                this.txtDocSupplementedGeneral.Value = this.formulary.SupplementedModal != null
                    ? this.formulary.SupplementedModal.DocSupplementedNumberItemsSecondPage
                    : 0;

                // The first-page services count is assigned unchanged, or 0.
                this.txtPrestSupplemented.Value = this.formulary.SupplementedModal != null
                    ? this.formulary.SupplementedModal.PrestNumberItemsFirstPage
                    : 0;

                // The second-page services count is assigned unchanged, or 0.
                this.txtPrestSupplementedGeneral.Value = this.formulary.SupplementedModal != null
                    ? this.formulary.SupplementedModal.PrestNumberItemsSecondPage
                    : 0;

                // The first-page duplex supplemented-documents count is shown only when it is
                // above zero.
                this.txtDocSupplementedDuplex.Text = this.formulary.SupplementedModal != null && this.formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex > 0
                    ? this.formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex supplemented-documents count follows the same rule.
                this.txtDocSupplementedGeneralDuplex.Text = this.formulary.SupplementedModal != null && this.formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex > 0
                    ? this.formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The first-page duplex services count is blank for 0 or below. For example, 2
                // shows "2".
                this.txtPrestSupplementedDuplex.Text = this.formulary.SupplementedModal != null && this.formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex > 0
                    ? this.formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex services count is blank for 0 or below.
                this.txtPrestSupplementedGeneralDuplex.Text = this.formulary.SupplementedModal != null && this.formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex > 0
                    ? this.formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                #endregion

                #region WayWaterModal

                // The water modal adds container counts per page alongside the document-origin
                // counts.
                this.txtFormularyWayWaterModal.Text = this.formulary.WayWaterModal != null
                    ? this.formulary.WayWaterModal.FileNameFirstPage
                    : string.Empty;

                // This is the second-page water template, blank when WayWaterModal is null.
                this.txtFormularyPatternWayWaterModal.Text = this.formulary.WayWaterModal != null
                    ? this.formulary.WayWaterModal.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is assigned unchanged, or 0.
                this.txtDocOrigWayWaterModal.Value = this.formulary.WayWaterModal != null
                    ? this.formulary.WayWaterModal.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count is assigned unchanged, or 0.
                this.txtDocOrigGeneralWayWaterModal.Value = this.formulary.WayWaterModal != null
                    ? this.formulary.WayWaterModal.DocOriginNumberItemsSecondPage
                    : 0;

                // Container counts use the same null and zero rules: 0 in the numeric editors, and
                // blank in the duplex boxes.
                this.txtDocContainersWayWaterModal.Value = this.formulary.WayWaterModal != null
                    ? this.formulary.WayWaterModal.NumDocContainersFirstPage
                    : 0;

                // The second-page container count is assigned unchanged, or 0.
                this.txtDocContainersGeneralWayWaterModal.Value = this.formulary.WayWaterModal != null
                    ? this.formulary.WayWaterModal.NumDocContainersSecondPage
                    : 0;

                // The first-page duplex document-origin count is shown only when it is positive.
                this.txtDocOrigWayWaterModalDuplex.Text = this.formulary.WayWaterModal != null && this.formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex document-origin count is shown only when it is positive.
                this.txtDocOrigGeneralWayWaterModalDuplex.Text = this.formulary.WayWaterModal != null && this.formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // The first-page duplex container count shows "" for 0, and for example "8" for 8.
                this.txtDocContainersWayWaterModalDuplex.Text = this.formulary.WayWaterModal != null && this.formulary.WayWaterModal.NumDocContainersFirstPageDuplex > 0
                    ? this.formulary.WayWaterModal.NumDocContainersFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex container count follows the same blank rule.
                this.txtDocContainersGeneralWayWaterModalDuplex.Text = this.formulary.WayWaterModal != null && this.formulary.WayWaterModal.NumDocContainersSecondPageDuplex > 0
                    ? this.formulary.WayWaterModal.NumDocContainersSecondPageDuplex.ToString()
                    : string.Empty;

                // When WayWaterModal is null, these two editors keep whatever value they already
                // held instead of being reset to 0. After loading a formulary without a water
                // modal, they can still show the multimodal counts of the formulary loaded before
                // it.
                this.txtWayWaterModalChMultimodalFirstPage.Value = this.formulary.WayWaterModal != null ? this.formulary.WayWaterModal.NumChMultimodalInFirstPage : this.txtWayWaterModalChMultimodalFirstPage.Value;
                // The second-page multimodal count reads its own current Value as the fallback, in
                // the same way as the first-page editor above it.
                this.txtWayWaterModalChMultimodalSecondPage.Value = this.formulary.WayWaterModal != null ? this.formulary.WayWaterModal.NumChMultimodalInSecondPage : this.txtWayWaterModalChMultimodalSecondPage.Value;

                // The duplex multimodal counts do reset to blank when the modal is absent or the
                // count is zero, unlike the two editors above.
                this.txtWayWaterModalChMultimodalFirstPageDuplex.Text = this.formulary.WayWaterModal != null && this.formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex > 0
                    ? this.formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex multimodal count is blank unless it is above zero.
                this.txtWayWaterModalChMultimodalSecondPageDuplex.Text = this.formulary.WayWaterModal != null && this.formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex > 0
                    ? this.formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex.ToString()
                    : string.Empty;

                #endregion

                #region MultiModel

                // The multimodal block covers only the two templates and the document-origin
                // counts, with the usual 0 and blank fallbacks.
                this.txtFormularyMultiModal.Text = this.formulary.MultiModal != null
                    ? this.formulary.MultiModal.FileNameFirstPage
                    : string.Empty;

                // This is the second-page multimodal template, blank when MultiModal is null.
                this.txtFormularyPatternMultiModal.Text = this.formulary.MultiModal != null
                    ? this.formulary.MultiModal.FileNameSecondPage
                    : string.Empty;

                // The first-page document-origin count is assigned unchanged, or 0.
                this.txtDocOrigMultiModal.Value = this.formulary.MultiModal != null
                    ? this.formulary.MultiModal.DocOriginNumberItemsFirstPage
                    : 0;

                // The second-page document-origin count is assigned unchanged, or 0.
                this.txtDocOrigGeneralMultiModal.Value = this.formulary.MultiModal != null
                    ? this.formulary.MultiModal.DocOriginNumberItemsSecondPage
                    : 0;

                // The first-page duplex count is shown only when it is above zero.
                this.txtDocOrigMultiModalDuplex.Text = this.formulary.MultiModal != null && this.formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex > 0
                    ? this.formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;

                // The second-page duplex count is the last control filled before the flag is
                // lowered and DoOperation runs.
                this.txtDocOrigGeneralMultiModalDuplex.Text = this.formulary.MultiModal != null && this.formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex > 0
                    ? this.formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                #endregion

                #endregion

                // The flag is lowered only after every control has been assigned. If any
                // assignment above throws, this line is never reached.
                setting = false;

                // DoOperation runs once, after the whole fill, with the flag already lowered.
                // Moving it above the flag reset would run it while loading is still marked in
                // progress.
                this.DoOperation();
            }
        }
    }
}
