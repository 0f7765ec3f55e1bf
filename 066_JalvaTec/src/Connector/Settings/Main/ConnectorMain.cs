using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;

namespace JalvaTec.Connector.Settings.Main
{
    /// <summary>
    /// The console's shared state: the main window, the signed-in user and the service factory the
    /// screens take their services from.
    /// </summary>
    public class ConnectorMain
    {
        private static readonly ConnectorMain _instance = new ConnectorMain();

        private ConnectorMain()
        {
        }

        public static ConnectorMain Instance
        {
            get { return _instance; }
        }

        public MainForm MainForm { get; set; }

        public EndUserVO User { get; set; }

        public AbstractServiceFactory Factory
        {
            get { return ConnectorServiceFactory.Instance; }
        }

        /// <summary>
        /// Shows the message in the main window's status bar; None, or no message at all, clears it.
        /// </summary>
        public void ShowMessage(string message = "", MessageEnum kind = MessageEnum.None)
        {
            if (MainForm == null || MainForm.IsDisposed)
            {
                return;
            }

            MainForm.ClearMessage();

            switch (kind)
            {
                case MessageEnum.Error:
                    MainForm.ShowMessageError(message);
                    break;
                case MessageEnum.Warning:
                    MainForm.ShowMessageWarning(message);
                    break;
                case MessageEnum.Information:
                case MessageEnum.Question:
                    MainForm.ShowMessageInformation(message);
                    break;
            }
        }
    }
}
