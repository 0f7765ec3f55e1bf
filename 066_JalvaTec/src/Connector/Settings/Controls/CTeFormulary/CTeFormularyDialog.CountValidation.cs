/*
 * Holds the per-cargo-type counts behind the CTe formulary dialog and the event handlers that keep
 * its numeric editors consistent. Each duplex handler reads a duplex front-copy editor and then
 * forces, locks or clamps the matching second copy count, form path and file button. The original
 * document handlers find the sending editor by Name, store its Value in a Numberdoc field, run
 * ValidateInputNumber on its text and write the field back to Text. atualizaAbaAutomaticFields
 * copies _cteFormulary's automatic fields into dtAutomaticFields, which InitializeComponentPart2
 * binds to automaticFieldsGrid through dataSet1, so the grid shows whatever that method loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using JalvaTec.eForms.New.Core.Business.Interface;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.Net.New.Services.Settings.DataTableAdapters;
using Infragistics.Win.UltraWinEditors;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.IO;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        #region Variables

        /// <summary>
        /// Read by atualizaAbaAutomaticFields, which copies its AutomaticFields list row by row
        /// into dtAutomaticFields.
        /// </summary>
        private CteFormulary _cteFormulary;
        /// <summary>
        /// Set to true by ValueChangedEvent when any hooked control changes.
        /// </summary>
        private bool _formularioDefaultEditado = false;
        /// <summary>
        /// Assigned in the constructor from CteFormularyServicesFactory.Create(), after
        /// InitializeComponent and InitializeComponentValues have run.
        /// </summary>
        private ICteFormularyServices _cteFormularyService;
        /// <summary>
        /// Filled by InitializeComponentValues, which the constructor calls right after
        /// InitializeComponent and before either service is obtained.
        /// </summary>
        private List<FormularyPatternType> patternList;
        private IFormularyPatternTypeServices _formularyPatternTypeServices;


        //Configurações de tipos de formulários de cte

        private int NumberNewVehiclesFractioned;
        private int NumberNewVehiclesFractioned2;
        private int NumberNewVehiclesClosed;
        private int NumberNewVehiclesClosed2;
        private int NumberNewVehiclesDangerousClosed;
        private int NumberNewVehiclesDangerousClosed2;
        private int NumberNewVehiclesDangerousFractioned;
        private int NumberNewVehiclesDangerousFractioned2;
        private int NumberClosedBurden;
        private int NumberClosedBurden2;
        private int NumberDangerousBurden;
        private int NumberDangerousBurden2;
        private int NumberDangerousBurdenFractioned;
        private int NumberDangerousBurdenFractioned2;
        private int NumberFractionedBurden;
        private int NumberFractionedBurden2;
        /// <summary>
        /// Each name and name2 pair holds the original document count for the first and second
        /// copy. The plain and Duplex editors of a copy both store into the same field.
        /// </summary>
        public int NumberdocOrigNewVehiclesFractioned;
        /// <summary>
        /// This field and the other NewVehicles fields up to
        /// NumberdocOrigNewVehiclesDangerousFractioned2 are written by
        /// NumberDocOrig_DocumentNew_TextChanged. Each stays 0 until one of its two editors raises
        /// that handler.
        /// </summary>
        public int NumberdocOrigNewVehiclesFractioned2;
        public int NumberdocOrigNewVehiclesClosed;
        public int NumberdocOrigNewVehiclesClosed2;
        public int NumberdocOrigNewVehiclesDangerousClosed;
        public int NumberdocOrigNewVehiclesDangerousClosed2;
        public int NumberdocOrigNewVehiclesDangerousFractioned;
        public int NumberdocOrigNewVehiclesDangerousFractioned2;
        /// <summary>
        /// NumberdocOrigClosedBurden and the seven fields after it are written by
        /// NumberDocOrig_GeneralDocument_TextChanged instead, with the same plain and Duplex
        /// sharing per copy.
        /// </summary>
        public int NumberdocOrigClosedBurden;
        public int NumberdocOrigClosedBurden2;
        public int NumberdocOrigDangerousBurden;
        public int NumberdocOrigDangerousBurden2;
        public int NumberdocOrigDangerousBurdenFractioned;
        public int NumberdocOrigDangerousBurdenFractioned2;
        public int NumberdocOrigFractionedBurden;
        public int NumberdocOrigFractionedBurden2;


        #endregion

        #region Construtores


        #endregion

        #region Métodos

        /// <summary>
        /// Called once from the constructor. patternList holds what GetAllPatterns returned at that
        /// moment and is not refreshed in this class.
        /// </summary>
        private void InitializeComponentValues()
        {
            // A new FormularyPatternTypeServices instance is created just for this call and is not
            // stored anywhere.
            patternList = new FormularyPatternTypeServices().GetAllPatterns();
        }
        #endregion

        /// <summary>
        /// Rebuilds the automatic fields table from _cteFormulary, which must already be set. If it
        /// is null, the loop throws after the table has already been cleared.
        /// </summary>
        private void atualizaAbaAutomaticFields()
        {
            // Row index into dtAutomaticFields, kept in step with the Rows.Add calls below.
            int i = 0;
            // Clearing first keeps a reload from appending duplicate rows.
            dtAutomaticFields.Clear();
            // The order of AutomaticFields becomes the row order of the table.
            foreach (AutomaticField automaticFieldsAux in this._cteFormulary.AutomaticFields)
            {
                // Because the table was cleared, the row just added is always at index i.
                dtAutomaticFields.Rows.Add();
                // Rows are written to the DataTable directly, so the grid's BeforeCellUpdate
                // checks do not apply to loaded names and values.
                dtAutomaticFields.Rows[i]["name"] = automaticFieldsAux.Name;
                // These are the two columns, name and value, that InitializeComponentPart2 adds to
                // dtAutomaticFields.
                dtAutomaticFields.Rows[i]["value"] = automaticFieldsAux.Value;
                // After the loop, i equals the number of automatic fields copied, which is also
                // the table's row count.
                i++;
            }
        }


        //Controles abertura de arquivo



        //Funções de Validação

        #region Validações

        private void NumberCopiesBurden_WhenDuplex_TextChanged(object sender, EventArgs e)
        {

            // Convert.ToInt32 turns a null Value into 0, so an emptied duplex editor falls into
            // the "< 2" branch.
            if (Convert.ToInt32(txtNumberCopiesFractionedBurdenDuplex.Value) == 2)
            {

                // With two duplex front copies, the second copy count is fixed at 2 and its form
                // path is cleared and locked, so no separate second copy file can be picked.
                txtNumberCopiesFractionedBurden2.Text = "2";
                // This branch writes the forced count through Text, while the < 2 branch writes 1
                // through Value. No branch in this handler enables the editor again.
                txtNumberCopiesFractionedBurden2.Enabled = false;
                // Any second copy form path chosen earlier is discarded here, as it is in the < 2
                // branch.
                txtFormFractionedBurden2.Text = "";
                txtFormFractionedBurden2.Enabled = false;
                // Keeps the disabled path box in the DarkSeaGreen that the designer gives the
                // read-only path boxes.
                txtFormFractionedBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                // For a duplex value of 2, copy two ends up showing 2, its path is empty and
                // disabled, and btnCFRACT2 is disabled.
                btnCFRACT2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberCopiesFractionedBurdenDuplex.Value) < 2)
            {
                // For 0 or 1 duplex copies, the second copy count is set to 1 and locked as well.
                // For every value up to 2, the second copy file button ends up disabled.
                txtNumberCopiesFractionedBurden2.Value = 1;
                // For example, an emptied duplex editor reads as 0 and a duplex value of 1 reads
                // as 1. Both land here, so copy two shows 1 and cannot be edited.
                txtNumberCopiesFractionedBurden2.Enabled = false;
                txtFormFractionedBurden2.Text = "";
                txtFormFractionedBurden2.Enabled = false;
                txtFormFractionedBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnCFRACT2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberCopiesFractionedBurdenDuplex.Value) > 2)
            {
                // Values above 2 (the editor allows up to 990) are only clamped here. The "== 2"
                // settings for the second copy are not applied in this same call.
                txtNumberCopiesFractionedBurdenDuplex.Value = 2;
            }
        }
        /// <summary>
        /// Same rules for closed burden: a duplex count of 2 fixes copy two at 2, a count below 2
        /// sets it to 1, and a count above 2 is clamped.
        /// </summary>
        private void NumberCopiesBurden_WhenDuplex_TextChanged1(object sender, EventArgs e)
        {

            // Each test converts Value again. The first two branches change only other controls,
            // so all three tests see the same number.
            if (Convert.ToInt32(txtNumbCopDuplexClosBurden.Value) == 2)
            {

                // Written as the string "2", while the next branch writes the number 1 through
                // Value.
                txtNumbCopClosedBurden2.Text = "2";
                txtNumbCopClosedBurden2.Enabled = false;
                txtFormClosedBurden2.Text = "";
                txtFormClosedBurden2.Enabled = false;
                txtFormClosedBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnCFECT2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumbCopDuplexClosBurden.Value) < 2)
            {
                // Copy two is also disabled for a count of 1, so no branch of this handler leaves
                // it editable.
                txtNumbCopClosedBurden2.Value = 1;
                txtNumbCopClosedBurden2.Enabled = false;
                txtFormClosedBurden2.Text = "";
                txtFormClosedBurden2.Enabled = false;
                txtFormClosedBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnCFECT2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumbCopDuplexClosBurden.Value) > 2)
            {
                // Writing Value is the only change made for counts above 2. The closed burden
                // second copy controls keep whatever state they had before.
                txtNumbCopDuplexClosBurden.Value = 2;
            }
        }

        /// <summary>
        /// Same rules for dangerous closed burden, acting on txtNumbCopClosedBurdenPeri2,
        /// txtFormDangerousClosedBurden2 and btnCFECT2PERI.
        /// </summary>
        private void NumberCopiesBurden_WhenDuplexPeri_TextChanged(object sender, EventArgs e)
        {

            // The dangerous closed handler reads txtNumbCopDuplexPeri. The dangerous fractioned
            // handler below reads txtNumbCopDuplexBurdenPeri, so the Peri names are not paired the
            // same way in the two handlers.
            if (Convert.ToInt32(txtNumbCopDuplexPeri.Value) == 2)
            {

                txtNumbCopClosedBurdenPeri2.Text = "2";
                txtNumbCopClosedBurdenPeri2.Enabled = false;
                txtFormDangerousClosedBurden2.Text = "";
                txtFormDangerousClosedBurden2.Enabled = false;
                txtFormDangerousClosedBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                // btnCFECT2PERI is the same kind of second copy file button as btnCFECT2, locked
                // for both the 2 and the below-2 cases.
                btnCFECT2PERI.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumbCopDuplexPeri.Value) < 2)
            {
                txtNumbCopClosedBurdenPeri2.Value = 1;
                txtNumbCopClosedBurdenPeri2.Enabled = false;
                txtFormDangerousClosedBurden2.Text = "";
                txtFormDangerousClosedBurden2.Enabled = false;
                txtFormDangerousClosedBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnCFECT2PERI.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumbCopDuplexPeri.Value) > 2)
            {
                // Clamping to 2 does not apply the == 2 settings in this same call.
                txtNumbCopDuplexPeri.Value = 2;
            }
        }
        /// <summary>
        /// Same rules for dangerous fractioned burden, acting on txtNumbCopBurdenPeri2,
        /// txtFormDangerousBurden2 and btnCFRACT2PERI.
        /// </summary>
        private void NumberCopiesBurden_WhenDuplexPeri_TextChanged1(object sender, EventArgs e)
        {

            // A null Value converts to 0, so an emptied editor takes the < 2 branch.
            if (Convert.ToInt32(txtNumbCopDuplexBurdenPeri.Value) == 2)
            {

                txtNumbCopBurdenPeri2.Text = "2";
                txtNumbCopBurdenPeri2.Enabled = false;
                txtFormDangerousBurden2.Text = "";
                txtFormDangerousBurden2.Enabled = false;
                txtFormDangerousBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                // btnCFRACT2PERI stays disabled after either of the first two branches.
                btnCFRACT2PERI.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumbCopDuplexBurdenPeri.Value) < 2)
            {
                txtNumbCopBurdenPeri2.Value = 1;
                txtNumbCopBurdenPeri2.Enabled = false;
                txtFormDangerousBurden2.Text = "";
                txtFormDangerousBurden2.Enabled = false;
                txtFormDangerousBurden2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnCFRACT2PERI.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumbCopDuplexBurdenPeri.Value) > 2)
            {
                // A value of 3 or more is replaced by 2. Copy two's controls are left untouched on
                // this pass.
                txtNumbCopDuplexBurdenPeri.Value = 2;
            }
        }

        /// <summary>
        /// Same rules for new vehicles closed, acting on txtNumberNewVehiclesClosed2,
        /// txtNewVehiclesClosed2 and btnVeic2.
        /// </summary>
        private void NumberCopiesNewVehiclesClosed_WhenDuplex_TextChanged(object sender, EventArgs e)
        {

            // In InitializeComponentPart2, txtNumberNewVehiclesClosedDuplex is nullable and
            // bounded 1 to 990. So the < 2 branch covers null (read as 0) and 1, and the clamp
            // covers 3 to 990.
            if (Convert.ToInt32(txtNumberNewVehiclesClosedDuplex.Value) == 2)
            {

                txtNumberNewVehiclesClosed2.Text = "2";
                txtNumberNewVehiclesClosed2.Enabled = false;
                txtNewVehiclesClosed2.Text = "";
                txtNewVehiclesClosed2.Enabled = false;
                // The path box is read-only with a DarkSeaGreen background and disabled color in
                // its setup, so it keeps the same color once disabled.
                txtNewVehiclesClosed2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnVeic2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesClosedDuplex.Value) < 2)
            {
                txtNumberNewVehiclesClosed2.Value = 1;
                txtNumberNewVehiclesClosed2.Enabled = false;
                txtNewVehiclesClosed2.Text = "";
                txtNewVehiclesClosed2.Enabled = false;
                txtNewVehiclesClosed2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnVeic2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesClosedDuplex.Value) > 2)
            {
                // For example, entering 15 ends here, and the editor is set back to 2.
                txtNumberNewVehiclesClosedDuplex.Value = 2;
            }
        }

        /// <summary>
        /// Same rules for new vehicles dangerous closed, acting on txtNumberNewVehiclesClosedPeri2,
        /// txtFormNewVehiclesClosedDangerous2 and btnNewVeicFechadoPeri2.
        /// </summary>
        private void NumberCopiesNewVehiclesClosedPeri_WhenDuplex_TextChanged(object sender, EventArgs e)
        {

            // The same three-way split on txtNumberNewVehiclesClosedDuplexPeri, acting on the
            // dangerous new vehicles closed second copy.
            if (Convert.ToInt32(txtNumberNewVehiclesClosedDuplexPeri.Value) == 2)
            {

                txtNumberNewVehiclesClosedPeri2.Text = "2";
                txtNumberNewVehiclesClosedPeri2.Enabled = false;
                txtFormNewVehiclesClosedDangerous2.Text = "";
                txtFormNewVehiclesClosedDangerous2.Enabled = false;
                txtFormNewVehiclesClosedDangerous2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                // btnNewVeicFechadoPeri2 is locked in both the 2 and the below-2 cases, so no
                // second copy file can be picked while the duplex count is 2 or less.
                btnNewVeicFechadoPeri2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesClosedDuplexPeri.Value) < 2)
            {
                txtNumberNewVehiclesClosedPeri2.Value = 1;
                txtNumberNewVehiclesClosedPeri2.Enabled = false;
                txtFormNewVehiclesClosedDangerous2.Text = "";
                txtFormNewVehiclesClosedDangerous2.Enabled = false;
                txtFormNewVehiclesClosedDangerous2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnNewVeicFechadoPeri2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesClosedDuplexPeri.Value) > 2)
            {
                // Only the duplex editor is changed here.
                txtNumberNewVehiclesClosedDuplexPeri.Value = 2;
            }
        }

        /// <summary>
        /// Same rules for new vehicles dangerous fractioned, acting on
        /// txtNumberNewVehiclesFractionedPeri2, txtFormNewVehiclesDangerousFractioned2 and
        /// btnNewVeicDangerousFrac2.
        /// </summary>
        private void NumberCopiesNewVehiclesFractionedPeri_WhenDuplex_TextChanged(object sender, EventArgs e)
        {

            // txtNumberNewVehiclesFractionedDuplexPeri drives the dangerous new vehicles
            // fractioned second copy in the same way.
            if (Convert.ToInt32(txtNumberNewVehiclesFractionedDuplexPeri.Value) == 2)
            {

                txtNumberNewVehiclesFractionedPeri2.Text = "2";
                txtNumberNewVehiclesFractionedPeri2.Enabled = false;
                txtFormNewVehiclesDangerousFractioned2.Text = "";
                txtFormNewVehiclesDangerousFractioned2.Enabled = false;
                txtFormNewVehiclesDangerousFractioned2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnNewVeicDangerousFrac2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesFractionedDuplexPeri.Value) < 2)
            {
                // Forces copy two to 1 when the duplex count is empty or 1.
                txtNumberNewVehiclesFractionedPeri2.Value = 1;
                txtNumberNewVehiclesFractionedPeri2.Enabled = false;
                txtFormNewVehiclesDangerousFractioned2.Text = "";
                txtFormNewVehiclesDangerousFractioned2.Enabled = false;
                txtFormNewVehiclesDangerousFractioned2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnNewVeicDangerousFrac2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesFractionedDuplexPeri.Value) > 2)
            {
                // Counts above 2 are clamped back to 2.
                txtNumberNewVehiclesFractionedDuplexPeri.Value = 2;
            }
        }

        /// <summary>
        /// Same rules for new vehicles fractioned, acting on txtNumberNewVehiclesFractioned2,
        /// txtNewVehiclesFractioned2 and btnNewVeicFrac2.
        /// </summary>
        private void NumberCopiesNewVehiclesFractioned_WhenDuplex_TextChanged(object sender, EventArgs e)
        {

            // txtNumberNewVehiclesFractionedDuplex has the same 1 to 990 bounds and nullable
            // setting in InitializeComponentPart2. For example, 1 locks copy two at 1, 2 locks it
            // at 2, and 40 is clamped to 2.
            if (Convert.ToInt32(txtNumberNewVehiclesFractionedDuplex.Value) == 2)
            {

                txtNumberNewVehiclesFractioned2.Text = "2";
                txtNumberNewVehiclesFractioned2.Enabled = false;
                txtNewVehiclesFractioned2.Text = "";
                txtNewVehiclesFractioned2.Enabled = false;
                txtNewVehiclesFractioned2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                // btnNewVeicFrac2 is wired to btnFindFileClick in InitializeComponentPart2, so
                // disabling it blocks picking the second copy form file.
                btnNewVeicFrac2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesFractionedDuplex.Value) < 2)
            {
                txtNumberNewVehiclesFractioned2.Value = 1;
                txtNumberNewVehiclesFractioned2.Enabled = false;
                txtNewVehiclesFractioned2.Text = "";
                txtNewVehiclesFractioned2.Enabled = false;
                txtNewVehiclesFractioned2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
                btnNewVeicFrac2.Enabled = false;
            }
            else if (Convert.ToInt32(txtNumberNewVehiclesFractionedDuplex.Value) > 2)
            {
                // The clamp writes Value, as the < 2 branch does for copy two.
                txtNumberNewVehiclesFractionedDuplex.Value = 2;
            }
        }

        /// <summary>
        /// Checks childAux.Text and uses nameForm as the message box caption. It changes
        /// childAux.Text and labelAux.Visible only when the text is rejected.
        /// </summary>
        private void ValidateInputNumber(object sender, Control childAux, Control labelAux, string nameForm)
        {
            // Accepts zero to two digits only. "7" and "42" pass this test, while "100" or "a1"
            // give no match.
            Regex regex = new Regex(@"^[0-9]{0,2}$");
            // The pattern is anchored at both ends, so Matches gives either one match or none. An
            // empty text matches with zero digits, so it counts as valid.
            MatchCollection matches = regex.Matches(childAux.Text);

            // For example, "150" has three digits and "1a" has a letter, so both land here.
            if (matches.Count == 0)
            {
                // Text that fails the pattern is cleared, the warning label is shown and focus
                // goes back to the editor.
                labelAux.Text = "formato invalido!!!";
                // MessageBox.Show blocks until the user presses OK, so the text is cleared and
                // focus returned only after the box is closed.
                MessageBox.Show("A Quantidade inserida é maior que o Máximo permitido que é 99 !!!", nameForm, MessageBoxButtons.OK, MessageBoxIcon.Information);
                childAux.Text = "";
                // Within ValidateInputNumber, only the zero branch below sets the label back to
                // hidden.
                labelAux.Visible = true;
                childAux.Focus();
            }
            else if (childAux.Text != "" && (Convert.ToInt32(childAux.Text) > 99 || Convert.ToInt32(childAux.Text) == 0))
            {
                // Only "0" or "00" reach this branch. Text that passed the two-digit pattern
                // cannot exceed 99, so the == 0 test decides it, and the same message box text is
                // shown as above.
                MessageBox.Show("A Quantidade inserida é maior que o Máximo permitido que é 99 !!!", nameForm, MessageBoxButtons.OK, MessageBoxIcon.Information);
                childAux.Text = "";
                // Unlike the first branch, the warning label is hidden here and its text is left
                // as it was.
                labelAux.Visible = false;
                childAux.Focus();
            }
        }


        /// <summary>
        /// Dispatches on the sender's Name across the sixteen new vehicles original document
        /// editors. Each branch pairs one editor with its own warning label for
        /// ValidateInputNumber, and the plain and Duplex editors of a copy write into the same
        /// field.
        /// </summary>
        private void NumberDocOrig_DocumentNew_TextChanged(object sender, EventArgs e)
        {
            // Only an exact UltraNumericEditor sender is handled. Any other sender, or a Name not
            // listed below, changes nothing.
            if (sender.GetType() == typeof(UltraNumericEditor))
            {
                // This cast cannot fail, because the exact-type test above has already passed.
                UltraNumericEditor enviador = (UltraNumericEditor)sender;

                if (enviador.Name == "txtDocOrigNewVehiclesFractioned")
                {
                    // The field is read from Value before validation runs, and Text is rewritten
                    // from that field afterwards. The editor therefore ends up showing the number
                    // read on entry, whatever the validator did to the text. A null Value converts
                    // to 0 and is written back as "0".
                    NumberdocOrigNewVehiclesFractioned = Convert.ToInt32(enviador.Value);
                    // ultraLabel124 gets the "formato invalido!!!" text when this editor is
                    // rejected. A new branch added here needs its own label passed in the same
                    // way.
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesFractioned, ultraLabel124, "Formulário Geral");
                    // For example, typing 150 stores 150 in the field. The validator then rejects
                    // "150" and clears the text, and this line writes "150" back.
                    txtDocOrigNewVehiclesFractioned.Text = NumberdocOrigNewVehiclesFractioned.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesFractionedDuplex")
                {
                    // The Duplex editor stores into the same field as the plain editor above, so
                    // whichever of the two changed last decides
                    // NumberdocOrigNewVehiclesFractioned.
                    NumberdocOrigNewVehiclesFractioned = Convert.ToInt32(enviador.Value);
                    // This Duplex editor is bounded 1 to 990 with a three-digit mask, so any value
                    // from 100 to 990 fails the two-digit pattern in the validator.
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesFractionedDuplex, ultraLabel118, "Formulário Geral");
                    txtDocOrigNewVehiclesFractionedDuplex.Text = NumberdocOrigNewVehiclesFractioned.ToString();
                }


                else if (enviador.Name == "txtDocOrigNewVehiclesFractioned2")
                {
                    // The second copy branches store into the fields ending in 2 and pass their
                    // own labels (ultraLabel123 here).
                    NumberdocOrigNewVehiclesFractioned2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesFractioned2, ultraLabel123, "Formulário Geral");
                    txtDocOrigNewVehiclesFractioned2.Text = NumberdocOrigNewVehiclesFractioned2.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesFractionedDuplex2")
                {
                    // Duplex2 shares NumberdocOrigNewVehiclesFractioned2 with
                    // txtDocOrigNewVehiclesFractioned2, so whichever of the two changed last
                    // decides the second copy count.
                    NumberdocOrigNewVehiclesFractioned2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesFractionedDuplex2, ultraLabel119, "Formulário Geral");
                    txtDocOrigNewVehiclesFractionedDuplex2.Text = NumberdocOrigNewVehiclesFractioned2.ToString();
                }

                else if (enviador.Name == "txtDocOrigNewVehiclesClosed")
                {
                    NumberdocOrigNewVehiclesClosed = Convert.ToInt32(enviador.Value);
                    // For example, a value of 0 passes the pattern but hits the == 0 test, which
                    // clears the text. The next line then writes "0" back.
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesClosed, ultraLabel120, "Formulário Geral");
                    txtDocOrigNewVehiclesClosed.Text = NumberdocOrigNewVehiclesClosed.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesClosedDuplex")
                {
                    NumberdocOrigNewVehiclesClosed = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesClosedDuplex, ultraLabel116, "Formulário Geral");
                    // The shared field is rewritten from this editor alone, so the plain closed
                    // editor keeps its own text until it changes itself.
                    txtDocOrigNewVehiclesClosedDuplex.Text = NumberdocOrigNewVehiclesClosed.ToString();
                }


                else if (enviador.Name == "txtDocOrigNewVehiclesClosed2")
                {
                    NumberdocOrigNewVehiclesClosed2 = Convert.ToInt32(enviador.Value);
                    // ultraLabel114 is the warning label for the plain second copy of new vehicles
                    // closed.
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesClosed2, ultraLabel114, "Formulário Geral");
                    txtDocOrigNewVehiclesClosed2.Text = NumberdocOrigNewVehiclesClosed2.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesClosedDuplex2")
                {
                    NumberdocOrigNewVehiclesClosed2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesClosedDuplex2, ultraLabel117, "Formulário Geral");
                    txtDocOrigNewVehiclesClosedDuplex2.Text = NumberdocOrigNewVehiclesClosed2.ToString();
                }

                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousClosed")
                {
                    NumberdocOrigNewVehiclesDangerousClosed = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousClosed, ultraLabel122, "Formulário Geral");
                    // The labels do not follow the editor order: ultraLabel122 goes with this
                    // editor, and ultraLabel110 goes with its Duplex editor below.
                    txtDocOrigNewVehiclesDangerousClosed.Text = NumberdocOrigNewVehiclesDangerousClosed.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousClosedDuplex")
                {
                    NumberdocOrigNewVehiclesDangerousClosed = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousClosedDuplex, ultraLabel110, "Formulário Geral");
                    txtDocOrigNewVehiclesDangerousClosedDuplex.Text = NumberdocOrigNewVehiclesDangerousClosed.ToString();
                }

                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousClosed2")
                {
                    NumberdocOrigNewVehiclesDangerousClosed2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousClosed2, ultraLabel121, "Formulário Geral");
                    // Same read, validate and write-back order as the other branches, keyed to the
                    // dangerous closed second copy field.
                    txtDocOrigNewVehiclesDangerousClosed2.Text = NumberdocOrigNewVehiclesDangerousClosed2.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousClosedDuplex2")
                {
                    NumberdocOrigNewVehiclesDangerousClosed2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousClosedDuplex2, ultraLabel111, "Formulário Geral");
                    txtDocOrigNewVehiclesDangerousClosedDuplex2.Text = NumberdocOrigNewVehiclesDangerousClosed2.ToString();
                }

                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousFractioned")
                {
                    NumberdocOrigNewVehiclesDangerousFractioned = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousFractioned, ultraLabel126, "Formulário Geral");
                    // Dangerous fractioned new vehicles use ultraLabel126 for the plain first copy
                    // and ultraLabel112 for the Duplex one.
                    txtDocOrigNewVehiclesDangerousFractioned.Text = NumberdocOrigNewVehiclesDangerousFractioned.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousFractionedDuplex")
                {
                    NumberdocOrigNewVehiclesDangerousFractioned = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousFractionedDuplex, ultraLabel112, "Formulário Geral");
                    txtDocOrigNewVehiclesDangerousFractionedDuplex.Text = NumberdocOrigNewVehiclesDangerousFractioned.ToString();
                }

                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousFractioned2")
                {
                    NumberdocOrigNewVehiclesDangerousFractioned2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousFractioned2, ultraLabel125, "Formulário Geral");
                    // The second copy of dangerous fractioned new vehicles is warned through
                    // ultraLabel125.
                    txtDocOrigNewVehiclesDangerousFractioned2.Text = NumberdocOrigNewVehiclesDangerousFractioned2.ToString();
                }
                else if (enviador.Name == "txtDocOrigNewVehiclesDangerousFractionedDuplex2")
                {
                    NumberdocOrigNewVehiclesDangerousFractioned2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigNewVehiclesDangerousFractionedDuplex2, ultraLabel113, "Formulário Geral");
                    // This is the last branch. A Name outside these sixteen, as for a renamed
                    // editor, changes no field, runs no validation and leaves the text as typed.
                    txtDocOrigNewVehiclesDangerousFractionedDuplex2.Text = NumberdocOrigNewVehiclesDangerousFractioned2.ToString();
                }
            }
        }

        /// <summary>
        /// Same pattern as NumberDocOrig_DocumentNew_TextChanged, for closed, dangerous, dangerous
        /// fractioned and fractioned burden.
        /// </summary>
        private void NumberDocOrig_GeneralDocument_TextChanged(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(UltraNumericEditor))
            {
                UltraNumericEditor enviador = (UltraNumericEditor)sender;

                if (enviador.Name == "txtDocOrigClosedBurden")
                {
                    // As in the new vehicles handler, the field is read before validation and
                    // written back to Text afterwards. The Duplex branch below shares this field.
                    NumberdocOrigClosedBurden = Convert.ToInt32(enviador.Value);
                    // ultraLabel109 warns for the plain closed burden editor, and ultraLabel146
                    // for its Duplex editor.
                    ValidateInputNumber(sender, txtDocOrigClosedBurden, ultraLabel109, "Formulário Geral");
                    txtDocOrigClosedBurden.Text = NumberdocOrigClosedBurden.ToString();
                }
                else if (enviador.Name == "txtDocOrigClosedBurdenDuplex")
                {
                    NumberdocOrigClosedBurden = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigClosedBurdenDuplex, ultraLabel146, "Formulário Geral");
                    txtDocOrigClosedBurdenDuplex.Text = NumberdocOrigClosedBurden.ToString();
                }

                else if (enviador.Name == "txtDocOrigClosedBurden2")
                {
                    // Second copy closed burden goes into NumberdocOrigClosedBurden2, shared with
                    // txtDocOrigClosedBurdenDuplex2.
                    NumberdocOrigClosedBurden2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigClosedBurden2, ultraLabel105, "Formulário Geral");
                    txtDocOrigClosedBurden2.Text = NumberdocOrigClosedBurden2.ToString();
                }
                else if (enviador.Name == "txtDocOrigClosedBurdenDuplex2")
                {
                    NumberdocOrigClosedBurden2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigClosedBurdenDuplex2, ultraLabel100, "Formulário Geral");
                    txtDocOrigClosedBurdenDuplex2.Text = NumberdocOrigClosedBurden2.ToString();
                }

                else if (enviador.Name == "txtDocOrigDangerousBurden")
                {
                    // Dangerous burden follows the same order: read Value into the field,
                    // validate, then write the field back to Text.
                    NumberdocOrigDangerousBurden = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurden, ultraLabel107, "Formulário Geral");
                    txtDocOrigDangerousBurden.Text = NumberdocOrigDangerousBurden.ToString();
                }
                else if (enviador.Name == "txtDocOrigDangerousBurdenDuplex")
                {
                    NumberdocOrigDangerousBurden = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurdenDuplex, ultraLabel135, "Formulário Geral");
                    txtDocOrigDangerousBurdenDuplex.Text = NumberdocOrigDangerousBurden.ToString();
                }

                else if (enviador.Name == "txtDocOrigDangerousBurden2")
                {
                    NumberdocOrigDangerousBurden2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurden2, ultraLabel143, "Formulário Geral");
                    txtDocOrigDangerousBurden2.Text = NumberdocOrigDangerousBurden2.ToString();
                }
                else if (enviador.Name == "txtDocOrigDangerousBurdenDuplex2")
                {
                    // ultraLabel138 is the warning label for the dangerous burden Duplex second
                    // copy.
                    NumberdocOrigDangerousBurden2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurdenDuplex2, ultraLabel138, "Formulário Geral");
                    txtDocOrigDangerousBurdenDuplex2.Text = NumberdocOrigDangerousBurden2.ToString();
                }

                else if (enviador.Name == "txtDocOrigDangerousBurdenFractioned")
                {
                    // The field is named NumberdocOrigDangerousBurdenFractioned, matching the
                    // editor name txtDocOrigDangerousBurdenFractioned.
                    NumberdocOrigDangerousBurdenFractioned = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurdenFractioned, ultraLabel101, "Formulário Geral");
                    txtDocOrigDangerousBurdenFractioned.Text = NumberdocOrigDangerousBurdenFractioned.ToString();
                }
                else if (enviador.Name == "txtDocOrigDangerousBurdenFractionedDuplex")
                {
                    NumberdocOrigDangerousBurdenFractioned = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurdenFractionedDuplex, ultraLabel136, "Formulário Geral");
                    txtDocOrigDangerousBurdenFractionedDuplex.Text = NumberdocOrigDangerousBurdenFractioned.ToString();
                }


                else if (enviador.Name == "txtDocOrigDangerousBurdenFractioned2")
                {
                    // ultraLabel137 warns for the plain second copy of dangerous fractioned
                    // burden, and ultraLabel102 for its Duplex editor.
                    NumberdocOrigDangerousBurdenFractioned2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurdenFractioned2, ultraLabel137, "Formulário Geral");
                    txtDocOrigDangerousBurdenFractioned2.Text = NumberdocOrigDangerousBurdenFractioned2.ToString();
                }
                else if (enviador.Name == "txtDocOrigDangerousBurdenFractionedDuplex2")
                {
                    NumberdocOrigDangerousBurdenFractioned2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigDangerousBurdenFractionedDuplex2, ultraLabel102, "Formulário Geral");
                    txtDocOrigDangerousBurdenFractionedDuplex2.Text = NumberdocOrigDangerousBurdenFractioned2.ToString();
                }

                else if (enviador.Name == "txtDocOrigFractionedBurden")
                {
                    // Fractioned burden is the group the constructor leaves visible, and its
                    // editors are handled here like the others.
                    NumberdocOrigFractionedBurden = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigFractionedBurden, ultraLabel103, "Formulário Geral");
                    txtDocOrigFractionedBurden.Text = NumberdocOrigFractionedBurden.ToString();
                }
                else if (enviador.Name == "txtDocOrigFractionedBurdenDuplex")
                {
                    NumberdocOrigFractionedBurden = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigFractionedBurdenDuplex, ultraLabel142, "Formulário Geral");
                    txtDocOrigFractionedBurdenDuplex.Text = NumberdocOrigFractionedBurden.ToString();
                }


                else if (enviador.Name == "txtDocOrigFractionedBurden2")
                {
                    NumberdocOrigFractionedBurden2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigFractionedBurden2, ultraLabel104, "Formulário Geral");
                    txtDocOrigFractionedBurden2.Text = NumberdocOrigFractionedBurden2.ToString();
                }
                else if (enviador.Name == "txtDocOrigFractionedBurdenDuplex2")
                {
                    // This is the last branch of the general handler. As in the new vehicles
                    // handler, any other Name changes nothing.
                    NumberdocOrigFractionedBurden2 = Convert.ToInt32(enviador.Value);
                    ValidateInputNumber(sender, txtDocOrigFractionedBurdenDuplex2, ultraLabel144, "Formulário Geral");
                    txtDocOrigFractionedBurdenDuplex2.Text = NumberdocOrigFractionedBurden2.ToString();
                }
            }
        }




        #endregion


        public string pathFormulary = "";
        /// <summary>
        /// Reduces a form path to its bare file name, so "C:\forms\closed1.frm" gives "closed1". A
        /// null path gives null.
        /// </summary>
        public static string getBlankFormulary(string path)
        {

            // Drops the directory and only the last extension, so "a.b.frm" gives "a.b", and an
            // empty path gives an empty string.
            return Path.GetFileNameWithoutExtension(path);

        }


        /// <summary>
        /// Sets up the general tab, the automatic fields grid and the new vehicles groups on
        /// controls created by InitializeComponent, so it must run after it. Editable controls
        /// report to ValueChangedEvent. The duplex numeric editors are bounded 1 to 990 with
        /// three-digit masks and accept null.
        /// </summary>
        private void InitializeComponentPart2()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeFormularyDialog));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox35)).BeginInit();
            ultraGroupBox35.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtDocOrigMultiModalDuplex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtDocOrigMultiModal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtFormularyMultiModal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox38)).BeginInit();
            ultraGroupBox38.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtDocOrigGeneralMultiModalDuplex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtDocOrigGeneralMultiModal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtFormularyPatternMultiModal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraExplorerBar10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTabControl1)).BeginInit();
            ultraTabControl1.SuspendLayout();
            ultraTabPageControl5.SuspendLayout();
            panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox7)).BeginInit();
            ultraGroupBox7.SuspendLayout();
            toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGrid1)).BeginInit();
            ultraTabPageControl6.SuspendLayout();
            panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox9)).BeginInit();
            ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox11)).BeginInit();
            ultraGroupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox12)).BeginInit();
            ultraGroupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox14)).BeginInit();
            ultraGroupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox16)).BeginInit();
            ultraGroupBox16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox17)).BeginInit();
            ultraGroupBox17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox18)).BeginInit();
            ultraGroupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox19)).BeginInit();
            ultraGroupBox19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox20)).BeginInit();
            ultraGroupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraExplorerBar4)).BeginInit();
            ultraTabPageControl7.SuspendLayout();
            panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox21)).BeginInit();
            ultraGroupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox22)).BeginInit();
            ultraGroupBox22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraExplorerBar5)).BeginInit();
            ultraTabPageControl8.SuspendLayout();
            panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox23)).BeginInit();
            ultraGroupBox23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraGroupBox24)).BeginInit();
            ultraGroupBox24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(ultraNumericEditor15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTextEditor15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraExplorerBar6)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            ultraTabPageControl1.Controls.Add(panel1);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel1
            // 
            panel1.Controls.Add(txtNPrintContingency);
            panel1.Controls.Add(ultraLabel26);
            panel1.Controls.Add(ultraLabel130);
            panel1.Controls.Add(txtId);
            panel1.Controls.Add(ultraLabel25);
            panel1.Controls.Add(txtName);
            panel1.Controls.Add(ultraGroupBox2);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1610, 562);
            panel1.TabIndex = 61;
            // 
            // txtNPrintContingency
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            txtNPrintContingency.Appearance = appearance1;
            txtNPrintContingency.BackColor = System.Drawing.Color.White;
            txtNPrintContingency.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNPrintContingency.Location = new System.Drawing.Point(621, 9);
            txtNPrintContingency.MaskInput = "nnn";
            txtNPrintContingency.Name = "txtNPrintContingency";
            txtNPrintContingency.Nullable = true;
            txtNPrintContingency.PromptChar = ' ';
            txtNPrintContingency.Size = new System.Drawing.Size(61, 21);
            txtNPrintContingency.TabIndex = 66;
            txtNPrintContingency.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // ultraLabel26
            // 
            ultraLabel26.AutoSize = true;
            ultraLabel26.Location = new System.Drawing.Point(12, 12);
            ultraLabel26.Name = "ultraLabel26";
            ultraLabel26.Size = new System.Drawing.Size(17, 14);
            ultraLabel26.TabIndex = 65;
            ultraLabel26.Text = "Id:";
            // 
            // ultraLabel130
            // 
            ultraLabel130.AutoSize = true;
            ultraLabel130.Location = new System.Drawing.Point(256, 13);
            ultraLabel130.Name = "ultraLabel130";
            ultraLabel130.Size = new System.Drawing.Size(359, 14);
            ultraLabel130.TabIndex = 62;
            ultraLabel130.Text = "Número de cópias para impressão em contingência eletrônica (EPEC):";
            // 
            // txtId
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtId.Appearance = appearance2;
            txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtId.Location = new System.Drawing.Point(65, 9);
            txtId.Name = "txtId";
            txtId.ReadOnly = true;
            txtId.Size = new System.Drawing.Size(75, 21);
            txtId.TabIndex = 64;
            // 
            // ultraLabel25
            // 
            ultraLabel25.AutoSize = true;
            ultraLabel25.Location = new System.Drawing.Point(11, 39);
            ultraLabel25.Name = "ultraLabel25";
            ultraLabel25.Size = new System.Drawing.Size(38, 14);
            ultraLabel25.TabIndex = 63;
            ultraLabel25.Text = "Nome:";
            // 
            // txtName
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtName.Appearance = appearance3;
            txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtName.Location = new System.Drawing.Point(65, 36);
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(272, 21);
            txtName.TabIndex = 0;
            txtName.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // ultraGroupBox2
            // 
            ultraGroupBox2.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            ultraGroupBox2.Controls.Add(toolStrip1);
            ultraGroupBox2.Controls.Add(automaticFieldsGrid);
            ultraGroupBox2.Location = new System.Drawing.Point(11, 63);
            ultraGroupBox2.Name = "ultraGroupBox2";
            ultraGroupBox2.Size = new System.Drawing.Size(683, 293);
            ultraGroupBox2.TabIndex = 1;
            ultraGroupBox2.Text = "Campos Automáticos:";
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                btnAddAutomaticFields,
                btnRemoveAutomaticFields});
            toolStrip1.Location = new System.Drawing.Point(1, 16);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(681, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // btnAddAutomaticFields
            // 
            btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            btnAddAutomaticFields.Size = new System.Drawing.Size(23, 22);
            btnAddAutomaticFields.Text = "Adicionar formulário";
            btnAddAutomaticFields.ToolTipText = "Adicionar";
            btnAddAutomaticFields.Click += new System.EventHandler(btnAddAutomaticFields_Click);
            // 
            // btnRemoveAutomaticFields
            // 
            btnRemoveAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnRemoveAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAutomaticFields.Image")));
            btnRemoveAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnRemoveAutomaticFields.Name = "btnRemoveAutomaticFields";
            btnRemoveAutomaticFields.Size = new System.Drawing.Size(23, 22);
            btnRemoveAutomaticFields.Text = "Remover";
            btnRemoveAutomaticFields.Click += new System.EventHandler(btnRemoveAutomaticFields_Click);
            // 
            // automaticFieldsGrid
            // 
            automaticFieldsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            automaticFieldsGrid.DataMember = "dtAutomaticFields";
            automaticFieldsGrid.DataSource = dataSet1;
            appearance4.Image = resources.GetObject("appearance3.Image");
            automaticFieldsGrid.DisplayLayout.AddNewBox.ButtonAppearance = appearance4;
            automaticFieldsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            automaticFieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
                ultraGridColumn1,
                ultraGridColumn2});
            automaticFieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            automaticFieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            automaticFieldsGrid.DisplayLayout.EmptyRowSettings.Style = (Infragistics.Win.UltraWinGrid.EmptyRowStyle)2;
            automaticFieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            automaticFieldsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            automaticFieldsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            automaticFieldsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            automaticFieldsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            automaticFieldsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            automaticFieldsGrid.DisplayLayout.Override.AllowMultiCellOperations = (Infragistics.Win.UltraWinGrid.AllowMultiCellOperation)0;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = (Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing)1;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = (Infragistics.Win.Layout.GridBagLayoutAllowMoving)1;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = (Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing)1;
            automaticFieldsGrid.DisplayLayout.Override.AllowRowSummaries = (Infragistics.Win.UltraWinGrid.AllowRowSummaries)2;
            automaticFieldsGrid.DisplayLayout.Override.HeaderStyle = (Infragistics.Win.HeaderStyle)2;
            automaticFieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            automaticFieldsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            automaticFieldsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            automaticFieldsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            automaticFieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            automaticFieldsGrid.DisplayLayout.ViewStyle = (Infragistics.Win.UltraWinGrid.ViewStyle)0;
            automaticFieldsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            automaticFieldsGrid.Location = new System.Drawing.Point(1, 44);
            automaticFieldsGrid.Name = "automaticFieldsGrid";
            automaticFieldsGrid.Size = new System.Drawing.Size(678, 249);
            automaticFieldsGrid.TabIndex = 1;
            automaticFieldsGrid.Text = "ultraGrid1";
            automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(automaticFieldsGrid_BeforeCellUpdate);
            // 
            // dataSet1
            // 
            dataSet1.DataSetName = "NewDataSet";
            dataSet1.Tables.AddRange(new System.Data.DataTable[] {
                dtAutomaticFields});
            // 
            // dtAutomaticFields
            // 
            dtAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
                dataColumn1,
                dataColumn2});
            dtAutomaticFields.TableName = "dtAutomaticFields";
            // 
            // dataColumn1
            // 
            dataColumn1.Caption = "Nome";
            dataColumn1.ColumnName = "name";
            // 
            // dataColumn2
            // 
            dataColumn2.Caption = "Valor";
            dataColumn2.ColumnName = "value";
            // 
            // ultraTabPageControl2
            // 
            ultraTabPageControl2.Controls.Add(panel2);
            ultraTabPageControl2.Controls.Add(ultraExplorerBar1);
            ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl2.Name = "ultraTabPageControl2";
            ultraTabPageControl2.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel2
            // 
            panel2.Controls.Add(gbNewVehiclesFractionedBurden);
            panel2.Controls.Add(gbNewVehiclesClosedBurden);
            panel2.Controls.Add(gbClosedBurden);
            panel2.Controls.Add(gbDangerousBurden);
            panel2.Controls.Add(gbFractionedDangerousBurden);
            panel2.Controls.Add(gbFractionedBurden);
            panel2.Controls.Add(ultraGroupBox3);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(199, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1411, 562);
            panel2.TabIndex = 1;
            // 
            // gbNewVehiclesFractionedBurden
            // 
            gbNewVehiclesFractionedBurden.Controls.Add(ultraGroupBox36);
            gbNewVehiclesFractionedBurden.Controls.Add(ultraGroupBox37);
            gbNewVehiclesFractionedBurden.Controls.Add(txtNewVehiclesFractioned2);
            gbNewVehiclesFractionedBurden.Controls.Add(btnNewVeicFrac2);
            gbNewVehiclesFractionedBurden.Controls.Add(ultraLabel89);
            gbNewVehiclesFractionedBurden.Controls.Add(txtNewVehiclesFractioned);
            gbNewVehiclesFractionedBurden.Controls.Add(btnNewVeicFrac1);
            gbNewVehiclesFractionedBurden.Controls.Add(ultraLabel90);
            gbNewVehiclesFractionedBurden.Location = new System.Drawing.Point(943, 293);
            gbNewVehiclesFractionedBurden.Name = "gbNewVehiclesFractionedBurden";
            gbNewVehiclesFractionedBurden.Size = new System.Drawing.Size(463, 258);
            gbNewVehiclesFractionedBurden.TabIndex = 69;
            gbNewVehiclesFractionedBurden.Text = "Veículos novos - Carga Fracionada";
            // 
            // ultraGroupBox36
            // 
            ultraGroupBox36.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            ultraGroupBox36.Controls.Add(txtNumberNewVehiclesFractionedDuplex2);
            ultraGroupBox36.Controls.Add(txtNumberNewVehiclesFractionedDuplex);
            ultraGroupBox36.Controls.Add(ultraLabel93);
            ultraGroupBox36.Controls.Add(ultraLabel94);
            ultraGroupBox36.Controls.Add(ultraLabel85);
            ultraGroupBox36.Controls.Add(txtNumberNewVehiclesFractioned2);
            ultraGroupBox36.Controls.Add(ultraLabel86);
            ultraGroupBox36.Controls.Add(txtNumberNewVehiclesFractioned);
            ultraGroupBox36.Location = new System.Drawing.Point(6, 172);
            ultraGroupBox36.Name = "ultraGroupBox36";
            ultraGroupBox36.Size = new System.Drawing.Size(436, 82);
            ultraGroupBox36.TabIndex = 64;
            ultraGroupBox36.Text = "Número de veículos novos";
            // 
            // txtNumberNewVehiclesFractionedDuplex2
            // 
            txtNumberNewVehiclesFractionedDuplex2.AlwaysInEditMode = true;
            appearance5.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesFractionedDuplex2.Appearance = appearance5;
            txtNumberNewVehiclesFractionedDuplex2.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesFractionedDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNumberNewVehiclesFractionedDuplex2.Location = new System.Drawing.Point(251, 51);
            txtNumberNewVehiclesFractionedDuplex2.MaskInput = "nnn";
            txtNumberNewVehiclesFractionedDuplex2.MaxValue = 990;
            txtNumberNewVehiclesFractionedDuplex2.MinValue = 1;
            txtNumberNewVehiclesFractionedDuplex2.Name = "txtNumberNewVehiclesFractionedDuplex2";
            txtNumberNewVehiclesFractionedDuplex2.Nullable = true;
            txtNumberNewVehiclesFractionedDuplex2.PromptChar = ' ';
            txtNumberNewVehiclesFractionedDuplex2.Size = new System.Drawing.Size(77, 21);
            txtNumberNewVehiclesFractionedDuplex2.TabIndex = 62;
            txtNumberNewVehiclesFractionedDuplex2.ValueChanged += new System.EventHandler(ValueChangedEvent);
            txtNumberNewVehiclesFractionedDuplex2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // txtNumberNewVehiclesFractionedDuplex
            // 
            txtNumberNewVehiclesFractionedDuplex.AlwaysInEditMode = true;
            appearance6.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesFractionedDuplex.Appearance = appearance6;
            txtNumberNewVehiclesFractionedDuplex.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesFractionedDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNumberNewVehiclesFractionedDuplex.Location = new System.Drawing.Point(251, 24);
            txtNumberNewVehiclesFractionedDuplex.MaskInput = "nnn";
            txtNumberNewVehiclesFractionedDuplex.MaxValue = 990;
            txtNumberNewVehiclesFractionedDuplex.MinValue = 1;
            txtNumberNewVehiclesFractionedDuplex.Name = "txtNumberNewVehiclesFractionedDuplex";
            txtNumberNewVehiclesFractionedDuplex.Nullable = true;
            txtNumberNewVehiclesFractionedDuplex.PromptChar = ' ';
            txtNumberNewVehiclesFractionedDuplex.Size = new System.Drawing.Size(77, 21);
            txtNumberNewVehiclesFractionedDuplex.TabIndex = 61;
            txtNumberNewVehiclesFractionedDuplex.ValueChanged += new System.EventHandler(ValueChangedEvent);
            txtNumberNewVehiclesFractionedDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel93
            // 
            ultraLabel93.AutoSize = true;
            ultraLabel93.Location = new System.Drawing.Point(134, 55);
            ultraLabel93.Name = "ultraLabel93";
            ultraLabel93.Size = new System.Drawing.Size(111, 14);
            ultraLabel93.TabIndex = 56;
            ultraLabel93.Text = "2ª via frente (dúplex): ";
            // 
            // ultraLabel94
            // 
            ultraLabel94.AutoSize = true;
            ultraLabel94.Location = new System.Drawing.Point(134, 28);
            ultraLabel94.Name = "ultraLabel94";
            ultraLabel94.Size = new System.Drawing.Size(111, 14);
            ultraLabel94.TabIndex = 55;
            ultraLabel94.Text = "1ª via frente (dúplex): ";
            // 
            // ultraLabel85
            // 
            ultraLabel85.AutoSize = true;
            ultraLabel85.Location = new System.Drawing.Point(6, 55);
            ultraLabel85.Name = "ultraLabel85";
            ultraLabel85.Size = new System.Drawing.Size(35, 14);
            ultraLabel85.TabIndex = 52;
            ultraLabel85.Text = "2ª via:";
            // 
            // txtNumberNewVehiclesFractioned2
            // 
            appearance7.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtNumberNewVehiclesFractioned2.Appearance = appearance7;
            txtNumberNewVehiclesFractioned2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtNumberNewVehiclesFractioned2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNumberNewVehiclesFractioned2.Location = new System.Drawing.Point(47, 51);
            txtNumberNewVehiclesFractioned2.MaskInput = "nnn";
            txtNumberNewVehiclesFractioned2.Name = "txtNumberNewVehiclesFractioned2";
            txtNumberNewVehiclesFractioned2.PromptChar = ' ';
            txtNumberNewVehiclesFractioned2.Size = new System.Drawing.Size(61, 21);
            txtNumberNewVehiclesFractioned2.TabIndex = 51;
            txtNumberNewVehiclesFractioned2.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // ultraLabel86
            // 
            ultraLabel86.AutoSize = true;
            ultraLabel86.Location = new System.Drawing.Point(6, 28);
            ultraLabel86.Name = "ultraLabel86";
            ultraLabel86.Size = new System.Drawing.Size(35, 14);
            ultraLabel86.TabIndex = 50;
            ultraLabel86.Text = "1ª via:";
            // 
            // txtNumberNewVehiclesFractioned
            // 
            appearance8.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtNumberNewVehiclesFractioned.Appearance = appearance8;
            txtNumberNewVehiclesFractioned.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtNumberNewVehiclesFractioned.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNumberNewVehiclesFractioned.Location = new System.Drawing.Point(47, 24);
            txtNumberNewVehiclesFractioned.MaskInput = "nnn";
            txtNumberNewVehiclesFractioned.Name = "txtNumberNewVehiclesFractioned";
            txtNumberNewVehiclesFractioned.PromptChar = ' ';
            txtNumberNewVehiclesFractioned.Size = new System.Drawing.Size(61, 21);
            txtNumberNewVehiclesFractioned.TabIndex = 2;
            txtNumberNewVehiclesFractioned.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // ultraGroupBox37
            // 
            ultraGroupBox37.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            ultraGroupBox37.Controls.Add(txtDocOrigNewVehiclesFractionedDuplex2);
            ultraGroupBox37.Controls.Add(txtDocOrigNewVehiclesFractionedDuplex);
            ultraGroupBox37.Controls.Add(ultraLabel92);
            ultraGroupBox37.Controls.Add(ultraLabel91);
            ultraGroupBox37.Controls.Add(ultraLabel87);
            ultraGroupBox37.Controls.Add(txtDocOrigNewVehiclesFractioned2);
            ultraGroupBox37.Controls.Add(ultraLabel88);
            ultraGroupBox37.Controls.Add(txtDocOrigNewVehiclesFractioned);
            ultraGroupBox37.Location = new System.Drawing.Point(6, 84);
            ultraGroupBox37.Name = "ultraGroupBox37";
            ultraGroupBox37.Size = new System.Drawing.Size(436, 82);
            ultraGroupBox37.TabIndex = 63;
            ultraGroupBox37.Text = "Número de documentos originários";
            // 
            // txtDocOrigNewVehiclesFractionedDuplex2
            // 
            txtDocOrigNewVehiclesFractionedDuplex2.AlwaysInEditMode = true;
            appearance9.BackColor = System.Drawing.Color.White;
            txtDocOrigNewVehiclesFractionedDuplex2.Appearance = appearance9;
            txtDocOrigNewVehiclesFractionedDuplex2.BackColor = System.Drawing.Color.White;
            txtDocOrigNewVehiclesFractionedDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtDocOrigNewVehiclesFractionedDuplex2.Location = new System.Drawing.Point(251, 51);
            txtDocOrigNewVehiclesFractionedDuplex2.MaskInput = "nnn";
            txtDocOrigNewVehiclesFractionedDuplex2.MaxValue = 990;
            txtDocOrigNewVehiclesFractionedDuplex2.MinValue = 1;
            txtDocOrigNewVehiclesFractionedDuplex2.Name = "txtDocOrigNewVehiclesFractionedDuplex2";
            txtDocOrigNewVehiclesFractionedDuplex2.Nullable = true;
            txtDocOrigNewVehiclesFractionedDuplex2.PromptChar = ' ';
            txtDocOrigNewVehiclesFractionedDuplex2.Size = new System.Drawing.Size(77, 21);
            txtDocOrigNewVehiclesFractionedDuplex2.TabIndex = 60;
            txtDocOrigNewVehiclesFractionedDuplex2.ValueChanged += new System.EventHandler(ValueChangedEvent);
            txtDocOrigNewVehiclesFractionedDuplex2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // txtDocOrigNewVehiclesFractionedDuplex
            // 
            txtDocOrigNewVehiclesFractionedDuplex.AlwaysInEditMode = true;
            appearance10.BackColor = System.Drawing.Color.White;
            txtDocOrigNewVehiclesFractionedDuplex.Appearance = appearance10;
            txtDocOrigNewVehiclesFractionedDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigNewVehiclesFractionedDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtDocOrigNewVehiclesFractionedDuplex.Location = new System.Drawing.Point(251, 24);
            txtDocOrigNewVehiclesFractionedDuplex.MaskInput = "nnn";
            txtDocOrigNewVehiclesFractionedDuplex.MaxValue = 990;
            txtDocOrigNewVehiclesFractionedDuplex.MinValue = 1;
            txtDocOrigNewVehiclesFractionedDuplex.Name = "txtDocOrigNewVehiclesFractionedDuplex";
            txtDocOrigNewVehiclesFractionedDuplex.Nullable = true;
            txtDocOrigNewVehiclesFractionedDuplex.PromptChar = ' ';
            txtDocOrigNewVehiclesFractionedDuplex.Size = new System.Drawing.Size(77, 21);
            txtDocOrigNewVehiclesFractionedDuplex.TabIndex = 59;
            txtDocOrigNewVehiclesFractionedDuplex.ValueChanged += new System.EventHandler(ValueChangedEvent);
            txtDocOrigNewVehiclesFractionedDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel92
            // 
            ultraLabel92.AutoSize = true;
            ultraLabel92.Location = new System.Drawing.Point(134, 55);
            ultraLabel92.Name = "ultraLabel92";
            ultraLabel92.Size = new System.Drawing.Size(111, 14);
            ultraLabel92.TabIndex = 54;
            ultraLabel92.Text = "2ª via frente (dúplex): ";
            // 
            // ultraLabel91
            // 
            ultraLabel91.AutoSize = true;
            ultraLabel91.Location = new System.Drawing.Point(134, 28);
            ultraLabel91.Name = "ultraLabel91";
            ultraLabel91.Size = new System.Drawing.Size(111, 14);
            ultraLabel91.TabIndex = 53;
            ultraLabel91.Text = "1ª via frente (dúplex): ";
            // 
            // ultraLabel87
            // 
            ultraLabel87.AutoSize = true;
            ultraLabel87.Location = new System.Drawing.Point(6, 55);
            ultraLabel87.Name = "ultraLabel87";
            ultraLabel87.Size = new System.Drawing.Size(35, 14);
            ultraLabel87.TabIndex = 52;
            ultraLabel87.Text = "2ª via:";
            // 
            // txtDocOrigNewVehiclesFractioned2
            // 
            appearance11.BackColor = System.Drawing.Color.White;
            txtDocOrigNewVehiclesFractioned2.Appearance = appearance11;
            txtDocOrigNewVehiclesFractioned2.BackColor = System.Drawing.Color.White;
            txtDocOrigNewVehiclesFractioned2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtDocOrigNewVehiclesFractioned2.Location = new System.Drawing.Point(47, 51);
            txtDocOrigNewVehiclesFractioned2.MaskInput = "nnn";
            txtDocOrigNewVehiclesFractioned2.Name = "txtDocOrigNewVehiclesFractioned2";
            txtDocOrigNewVehiclesFractioned2.PromptChar = ' ';
            txtDocOrigNewVehiclesFractioned2.Size = new System.Drawing.Size(61, 21);
            txtDocOrigNewVehiclesFractioned2.TabIndex = 51;
            txtDocOrigNewVehiclesFractioned2.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // ultraLabel88
            // 
            ultraLabel88.AutoSize = true;
            ultraLabel88.Location = new System.Drawing.Point(6, 28);
            ultraLabel88.Name = "ultraLabel88";
            ultraLabel88.Size = new System.Drawing.Size(35, 14);
            ultraLabel88.TabIndex = 50;
            ultraLabel88.Text = "1ª via:";
            // 
            // txtDocOrigNewVehiclesFractioned
            // 
            appearance12.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigNewVehiclesFractioned.Appearance = appearance12;
            txtDocOrigNewVehiclesFractioned.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigNewVehiclesFractioned.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtDocOrigNewVehiclesFractioned.Location = new System.Drawing.Point(47, 24);
            txtDocOrigNewVehiclesFractioned.MaskInput = "nnn";
            txtDocOrigNewVehiclesFractioned.Name = "txtDocOrigNewVehiclesFractioned";
            txtDocOrigNewVehiclesFractioned.PromptChar = ' ';
            txtDocOrigNewVehiclesFractioned.Size = new System.Drawing.Size(61, 21);
            txtDocOrigNewVehiclesFractioned.TabIndex = 2;
            txtDocOrigNewVehiclesFractioned.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // txtNewVehiclesFractioned2
            // 
            appearance13.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance13.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtNewVehiclesFractioned2.Appearance = appearance13;
            txtNewVehiclesFractioned2.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtNewVehiclesFractioned2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNewVehiclesFractioned2.Location = new System.Drawing.Point(115, 53);
            txtNewVehiclesFractioned2.Name = "txtNewVehiclesFractioned2";
            txtNewVehiclesFractioned2.ReadOnly = true;
            txtNewVehiclesFractioned2.Size = new System.Drawing.Size(269, 21);
            txtNewVehiclesFractioned2.TabIndex = 62;
            txtNewVehiclesFractioned2.TabStop = false;
            txtNewVehiclesFractioned2.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // btnNewVeicFrac2
            // 
            btnNewVeicFrac2.Location = new System.Drawing.Point(391, 51);
            btnNewVeicFrac2.Name = "btnNewVeicFrac2";
            btnNewVeicFrac2.Size = new System.Drawing.Size(61, 24);
            btnNewVeicFrac2.TabIndex = 61;
            btnNewVeicFrac2.Text = "Procurar";
            btnNewVeicFrac2.Click += new System.EventHandler(btnFindFileClick);
            // 
            // ultraLabel89
            // 
            ultraLabel89.AutoSize = true;
            ultraLabel89.Location = new System.Drawing.Point(11, 56);
            ultraLabel89.Name = "ultraLabel89";
            ultraLabel89.Size = new System.Drawing.Size(93, 14);
            ultraLabel89.TabIndex = 60;
            ultraLabel89.Text = "Formulário 2ª via:";
            // 
            // txtNewVehiclesFractioned
            // 
            appearance14.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance14.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtNewVehiclesFractioned.Appearance = appearance14;
            txtNewVehiclesFractioned.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtNewVehiclesFractioned.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNewVehiclesFractioned.Location = new System.Drawing.Point(115, 24);
            txtNewVehiclesFractioned.Name = "txtNewVehiclesFractioned";
            txtNewVehiclesFractioned.ReadOnly = true;
            txtNewVehiclesFractioned.Size = new System.Drawing.Size(269, 21);
            txtNewVehiclesFractioned.TabIndex = 51;
            txtNewVehiclesFractioned.TabStop = false;
            txtNewVehiclesFractioned.ValueChanged += new System.EventHandler(ValueChangedEvent);
            // 
            // btnNewVeicFrac1
            // 
            btnNewVeicFrac1.Location = new System.Drawing.Point(391, 22);
            btnNewVeicFrac1.Name = "btnNewVeicFrac1";
            btnNewVeicFrac1.Size = new System.Drawing.Size(61, 24);
            btnNewVeicFrac1.TabIndex = 50;
            btnNewVeicFrac1.Text = "Procurar";
            btnNewVeicFrac1.Click += new System.EventHandler(btnFindFileClick);
            // 
            // ultraLabel90
            // 
            ultraLabel90.AutoSize = true;
            ultraLabel90.Location = new System.Drawing.Point(11, 27);
            ultraLabel90.Name = "ultraLabel90";
            ultraLabel90.Size = new System.Drawing.Size(93, 14);
            ultraLabel90.TabIndex = 49;
            ultraLabel90.Text = "Formulário 1ª via:";
            // 
            // gbNewVehiclesClosedBurden
            // 
            gbNewVehiclesClosedBurden.Controls.Add(ultraGroupBox27);
            gbNewVehiclesClosedBurden.Controls.Add(ultraGroupBox6);
            gbNewVehiclesClosedBurden.Controls.Add(txtNewVehiclesClosed2);
            gbNewVehiclesClosedBurden.Controls.Add(btnVeic2);
            gbNewVehiclesClosedBurden.Controls.Add(ultraLabel15);
            gbNewVehiclesClosedBurden.Controls.Add(txtNewVehiclesClosed);
            gbNewVehiclesClosedBurden.Controls.Add(btnVeic1);
            gbNewVehiclesClosedBurden.Controls.Add(ultraLabel16);
            gbNewVehiclesClosedBurden.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            gbNewVehiclesClosedBurden.Location = new System.Drawing.Point(474, 293);
            gbNewVehiclesClosedBurden.Name = "gbNewVehiclesClosedBurden";
            gbNewVehiclesClosedBurden.Size = new System.Drawing.Size(463, 258);
            gbNewVehiclesClosedBurden.TabIndex = 68;
            gbNewVehiclesClosedBurden.Text = "Veículos novos - Carga Fechada";
            // 
            // ultraGroupBox27
            // 
            ultraGroupBox27.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)1;
            ultraGroupBox27.Controls.Add(txtNumberNewVehiclesClosedDuplex2);
            ultraGroupBox27.Controls.Add(txtNumberNewVehiclesClosedDuplex);
            ultraGroupBox27.Controls.Add(ultraLabel98);
            ultraGroupBox27.Controls.Add(ultraLabel99);
            ultraGroupBox27.Controls.Add(ultraLabel65);
            ultraGroupBox27.Controls.Add(txtNumberNewVehiclesClosed2);
            ultraGroupBox27.Controls.Add(ultraLabel66);
            ultraGroupBox27.Controls.Add(txtNumberNewVehiclesClosed);
            ultraGroupBox27.Location = new System.Drawing.Point(6, 172);
            ultraGroupBox27.Name = "ultraGroupBox27";
            ultraGroupBox27.Size = new System.Drawing.Size(436, 82);
            ultraGroupBox27.TabIndex = 64;
            ultraGroupBox27.Text = "Número de veículos novos";
            // 
            // txtNumberNewVehiclesClosedDuplex2
            // 
            txtNumberNewVehiclesClosedDuplex2.AlwaysInEditMode = true;
            appearance15.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesClosedDuplex2.Appearance = appearance15;
            txtNumberNewVehiclesClosedDuplex2.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesClosedDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNumberNewVehiclesClosedDuplex2.Location = new System.Drawing.Point(251, 51);
            txtNumberNewVehiclesClosedDuplex2.MaskInput = "nnn";
            txtNumberNewVehiclesClosedDuplex2.MaxValue = 990;
            txtNumberNewVehiclesClosedDuplex2.MinValue = 1;
            txtNumberNewVehiclesClosedDuplex2.Name = "txtNumberNewVehiclesClosedDuplex2";
            txtNumberNewVehiclesClosedDuplex2.Nullable = true;
            txtNumberNewVehiclesClosedDuplex2.PromptChar = ' ';
            txtNumberNewVehiclesClosedDuplex2.Size = new System.Drawing.Size(77, 21);
            txtNumberNewVehiclesClosedDuplex2.TabIndex = 66;
            txtNumberNewVehiclesClosedDuplex2.ValueChanged += new System.EventHandler(ValueChangedEvent);
            txtNumberNewVehiclesClosedDuplex2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // txtNumberNewVehiclesClosedDuplex
            // 
            txtNumberNewVehiclesClosedDuplex.AlwaysInEditMode = true;
            appearance16.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesClosedDuplex.Appearance = appearance16;
            txtNumberNewVehiclesClosedDuplex.BackColor = System.Drawing.Color.White;
            txtNumberNewVehiclesClosedDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            txtNumberNewVehiclesClosedDuplex.Location = new System.Drawing.Point(251, 24);
            txtNumberNewVehiclesClosedDuplex.MaskInput = "nnn";
            txtNumberNewVehiclesClosedDuplex.MaxValue = 990;
            txtNumberNewVehiclesClosedDuplex.MinValue = 1;
            txtNumberNewVehiclesClosedDuplex.Name = "txtNumberNewVehiclesClosedDuplex";
            txtNumberNewVehiclesClosedDuplex.Nullable = true;
            txtNumberNewVehiclesClosedDuplex.PromptChar = ' ';
        }
    }
}
