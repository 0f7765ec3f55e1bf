using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Formulary;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormControl : UserControl
    {
        /// <summary>
        /// Writes the forms as edited into the job, nested under their parents.
        /// </summary>
        public void Save()
        {
            if (_job.Formulary == null)
                _job.Formulary = new List<FormularyVO>();
            MountHierarquialFormularyStructure(_job.Formulary);
        }

        /// <summary>
        /// Asked while a save is running: true when the user agrees to leave without the forms'
        /// changes.
        /// </summary>
        public bool ConfirmQuit()
        {
            return Utility.ShowQuestion("Deseja sair sem salvar as alterações dos formulários?") == DialogResult.Yes;
        }

        /// <summary>
        /// Builds the list again from the job's forms, dropping changes not saved into it, so the
        /// control shows the job as it stands when the dialog closes.
        /// </summary>
        public void CreateForm()
        {
            _formularies.Clear();
            _excludedformularies.Clear();
            MountFormularies(_job);
            RefreshAll();
        }
    }
}
