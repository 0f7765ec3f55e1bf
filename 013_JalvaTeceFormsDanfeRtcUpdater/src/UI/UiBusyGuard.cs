/*
 * Runs an async UI action under a busy flag. A call made while another is running returns at once
 * without running its action. A failure is logged, shown in the status and a message box, and not
 * rethrown. The busy state is always cleared and the logger flushed.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;

namespace JalvaTec.eForms.DanfeRtcUpdater.UI
{
    public sealed class UiBusyGuard
    {
        private readonly Control _host;
        private readonly FileProcessLogger _logger;
        private readonly Action<bool> _setBusy;
        private readonly Action<string> _setStatus;
        private bool _busy;

        public UiBusyGuard(Control host, FileProcessLogger logger, Action<bool> setBusy, Action<string> setStatus)
        {
            _host = host;
            _logger = logger;
            _setBusy = setBusy;
            _setStatus = setStatus;
        }

        public bool IsBusy { get { return _busy; } }

        public async Task RunAsync(Func<Task> action)
        {
            if (_busy) return;

            _busy = true;
            _setBusy(true);

            try
            {
                await action();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message, ex);
                _setStatus(ex.Message);
                // The message box is owned by the host and uses the host's title text as its
                // caption.
                MessageBox.Show(_host, ex.Message, _host.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _setBusy(false);
                _busy = false;
                _logger.Flush();
            }
        }
    }
}
