using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.LoadingBar
{
    /// <summary>
    /// A small window with a running bar, shown while a slow check (such as a directory sign-in)
    /// runs on the UI thread.
    /// </summary>
    public class LoadingBarDialog : Form
    {
        private readonly ProgressBar progressBar;

        public LoadingBarDialog()
        {
            progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill, MarqueeAnimationSpeed = 30 };
            Controls.Add(progressBar);
            ClientSize = new Size(300, 24);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Aguarde...";
        }

        public void StartLoading()
        {
            Show();
            Refresh();
        }

        public void CloseLoading()
        {
            Close();
        }
    }
}
