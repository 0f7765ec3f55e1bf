/*
 * Hosts three email-settings panels in a navigation-pane bar and reports the selection of
 * whichever group is open. The constructor puts one panel into each designer group.
 * GetSelectedItem and GetSelectedType turn the open group's index into that panel's selected item
 * and its VO type. EmailSettingsDataManager reads both of them to decide which add, edit or remove
 * path to take.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.New.Business.Model;
using JalvaTec.eForms.Services.New.Business.Security;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.New.Business.Model;
using JalvaTec.eForms.VO.New.Business.Security;
using JalvaTec.Connector.Settings.Jobs;
using System;
using System.Linq;
using TORRELIO.eDoc.Sdk.Consulta;
using JalvaTec.eForms.Utilities.Security.Certificado;
using JalvaTec.eForms.Utilities.Security;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business.Email;
using Infragistics.Win.UltraWinExplorerBar;



namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class EmailSettingsControl : UserControl
    {
        public EmailSettingsControl()
        {
            InitializeComponent();
            // Groups[0], [1] and [2] hold the body/subject, server and account panels, and the
            // switches below assume this same order.
            expEmailSettings.Groups[0].Container.Controls.Add(this.bodySubjectControl);
            // Fill docking makes each panel cover the whole container area of its group.
            bodySubjectControl.Dock = DockStyle.Fill;
            expEmailSettings.Groups[1].Container.Controls.Add(this.serverControl);
            serverControl.Dock = DockStyle.Fill;
            expEmailSettings.Groups[2].Container.Controls.Add(this.emailControl);
            emailControl.Dock = DockStyle.Fill;
        }

        #region Methods
        /// <summary>
        /// Reloads all three panels no matter which group is open; the data manager calls this
        /// after every successful insert, update or delete.
        /// </summary>
        internal void RefreshAll()
        {
            bodySubjectControl.RefreshAll();
            serverControl.RefreshAll();
            emailControl.RefreshAll();
        }

        internal object GetSelectedItem()
        {
            // An index outside 0–2 falls to default and returns null, which the data manager's
            // Remove and Edit methods treat as nothing selected.
            switch (expEmailSettings.SelectedGroup.Index)
            {
                case 0:
                    return bodySubjectControl.GetSelectedBodySubject();
                case 1:
                    return serverControl.GetSelectedEmailServer();
                case 2:
                    return emailControl.GetSelectedEmailAccount();
                default:
                    break;
            }

            return null;
        }

        internal Type GetSelectedType()
        {
            // Maps the open group to the VO type of its panel, using the same index order as
            // GetSelectedItem, so that the data manager's casts of the selected item match.
            switch (expEmailSettings.SelectedGroup.Index)
            {
                case 0:
                    return typeof(BodySubjectVO);
                case 1:
                    return typeof(EmailServerVO);
                case 2:
                    return typeof(EmailAccountVO);
                default:
                    break;
            }

            return null;
        }
        #endregion
    }
}
