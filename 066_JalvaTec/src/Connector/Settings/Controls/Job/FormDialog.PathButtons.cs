/*
 * Handles the dialog's file-path buttons and numeric-editor validation for the formulary held in
 * _form. Each browse handler shows the shared formFileDialog. On OK, it writes the chosen file
 * name into one FormularyDefault path property, mirrors it into the matching text box and usually
 * calls DoOperation. Each clear handler blanks a path, zeroes its item count, empties both related
 * text boxes and calls DoOperation. Every button handler casts _form to FormularyDefault, so _form
 * must hold that type before any button is used.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormDialog : Form
    {
        /// <summary>
        /// Handles a rejected entry in a numeric editor by putting back its last valid value.
        /// </summary>
        private void NumericTxtValidationError(object sender,
            Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // With RetainFocus false the user can leave the editor, and the invalid entry is
            // replaced rather than kept.
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor) sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Sets the contingency path only when the user confirms the dialog; cancelling leaves both
        /// the property and the text box unchanged.
        /// </summary>
        private void btnFindContingencyPath_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathContingency = formFileDialog.FileName;
                // The text box is filled from the property rather than the dialog, so it shows
                // what the formulary actually holds.
                txtContingencyPath.Text = ((FormularyDefault) _form).PathContingency;
                DoOperation();
            }
        }

        /// <summary>
        /// Clears the front and verso contingency settings together; btnCleanContPathVerso clears
        /// only the verso half.
        /// </summary>
        private void ultraButton2_Click(object sender, EventArgs e)
        {
            ((FormularyDefault) _form).PathContingency = string.Empty;
            ((FormularyDefault) _form).NumberItemsContingency = 0;
            txtContingencyPath.Text = ((FormularyDefault) _form).PathContingency;
            // The item-count box is emptied rather than set to "0", even though the property is
            // set to 0.
            txtNItemsContingency.Text = string.Empty;

            ((FormularyDefault) _form).PathContingencyVerso = string.Empty;
            ((FormularyDefault) _form).NumberItemsContingencyVerso = 0;
            txtContingencyPathVerso.Text = ((FormularyDefault) _form).PathContingencyVerso;
            txtContingencyNItemsVerso.Text = string.Empty;
            DoOperation();
        }

        /// <summary>
        /// Removes a newly created formulary from its parent's Formularies list when the dialog is
        /// closed with this button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // All three conditions must hold. A null ParentFormulary short-circuits the check
            // before Formularies is read.
            if ((NewFormulary)
                && (((FormularyDefault) _form).ParentFormulary != null)
                && (((FormularyDefault) _form).ParentFormulary.Formularies.Contains((FormularyDefault) _form)))
            {
                ((FormularyDefault) _form).ParentFormulary.Formularies.Remove((FormularyDefault) _form);
            }
        }

        /// <summary>
        /// Browses for the verso path, following the same confirm-then-store pattern as the other
        /// browse handlers.
        /// </summary>
        private void btnPathVerso_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathVerso = formFileDialog.FileName;
                txtPathVerso.Text = ((FormularyDefault) _form).PathVerso;
                DoOperation();
            }
        }

        /// <summary>
        /// Resets the verso path to empty and its item count to 0, then clears both text boxes.
        /// </summary>
        private void btnCleanPathVerso_Click(object sender, EventArgs e)
        {
            ((FormularyDefault) _form).PathVerso = string.Empty;
            ((FormularyDefault) _form).NumberItemsVerso = 0;
            txtPathVerso.Text = ((FormularyDefault) _form).PathVerso;
            txtNItemsVerso.Text = string.Empty;
            DoOperation();
        }

        /// <summary>
        /// Stores the verso contingency path and updates its text box, but does not call
        /// DoOperation afterwards.
        /// </summary>
        private void btnFindContingencyPathVerso_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathContingencyVerso = formFileDialog.FileName;
                txtContingencyPathVerso.Text = ((FormularyDefault) _form).PathContingencyVerso;
            }
        }

        private void btnCleanContPathVerso_Click(object sender, EventArgs e)
        {
            ((FormularyDefault) _form).PathContingencyVerso = string.Empty;
            ((FormularyDefault) _form).NumberItemsContingencyVerso = 0;
            txtContingencyPathVerso.Text = ((FormularyDefault) _form).PathContingencyVerso;
            txtContingencyNItemsVerso.Text = string.Empty;
            DoOperation();
        }

        /// <summary>
        /// Browses for the path stored in PathWithoutDeliveryOrWithdraw.
        /// </summary>
        private void ultraButton3_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathWithoutDeliveryOrWithdraw = formFileDialog.FileName;
                txtPathWithoutDeliveryOrWithdraw.Text = ((FormularyDefault) _form).PathWithoutDeliveryOrWithdraw;
                DoOperation();
            }
        }

        /// <summary>
        /// Browses for the landscape contingency path.
        /// </summary>
        private void ultraButton6_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathContingencyLandscape = formFileDialog.FileName;
                txtContingencyPathLandscape.Text = ((FormularyDefault) _form).PathContingencyLandscape;
                DoOperation();
            }
        }

        /// <summary>
        /// Clears the landscape contingency path and resets its item count to 0.
        /// </summary>
        private void ultraButton5_Click(object sender, EventArgs e)
        {
            ((FormularyDefault) _form).PathContingencyLandscape = string.Empty;
            ((FormularyDefault) _form).NumberItemsContingencyLandscape = 0;
            txtContingencyPathLandscape.Text = ((FormularyDefault) _form).PathContingencyLandscape;
            txtNItemsContingencyLandscape.Text = string.Empty;
            DoOperation();
        }

        /// <summary>
        /// Landscape counterpart of ultraButton3_Click, writing to
        /// PathWithoutDeliveryOrWithdrawLandscape.
        /// </summary>
        private void ultraButton7_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathWithoutDeliveryOrWithdrawLandscape = formFileDialog.FileName;
                txtPathWithoutDeliveryOrWithdrawLandscape.Text =
                    ((FormularyDefault) _form).PathWithoutDeliveryOrWithdrawLandscape;
                DoOperation();
            }
        }

        /// <summary>
        /// Browses for the landscape path and stores it in PathLandscape.
        /// </summary>
        private void OpenLandscapeFormsRepository(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((FormularyDefault) _form).PathLandscape = formFileDialog.FileName;
                txtPathLandscape.Text = ((FormularyDefault) _form).PathLandscape;
                DoOperation();
            }
        }

        /// <summary>
        /// Releases the designer components only when disposing is true; base.Dispose runs in
        /// either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
