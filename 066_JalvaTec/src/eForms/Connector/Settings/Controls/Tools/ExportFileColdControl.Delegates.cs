using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Export document from COLD.
    /// </summary>
    public partial class ExportFileColdControl : UserControl
    {
        #region Delegates

        /// <summary>
        /// Delegate to initialize progress bar from other thread.
        /// </summary>
        private delegate void DelInitializeProgressBar(int max);

        /// <summary>
        /// Used to enable the main explorer from other thread.
        /// </summary>
        private delegate void DelMainExplorerEnable(bool enable);

        /// <summary>
        /// Used to buttom enable update from other thread.
        /// </summary>
        private delegate void DelSetBtnEnable(bool enable);

        /// <summary>
        /// Delegate to set the progress bar value.
        /// </summary> 
        private delegate void DelSetProgressBarValue();

        /// <summary>
        /// Delegate to set the status from other thread.
        /// </summary>
        private delegate void DelSetStatus(string status);

        #endregion
    }
}
