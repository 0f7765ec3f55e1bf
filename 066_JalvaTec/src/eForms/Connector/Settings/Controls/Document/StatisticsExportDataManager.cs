/*
 * Supplies the statistics-export settings tab through the ITabDataManager contract. It hands back
 * a new StatisticsExportControl for display, a fixed caption and a default tooltip message. It
 * also reports the add, edit, duplicate and remove actions as switched off.
 */
#region

using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Core.Entities.Interfaces;
using JalvaTec.eForms.Core.Entities.Methods;
using JalvaTec.eForms.Core.Mapping;
using JalvaTec.eForms.DataServices.Services;
using JalvaTec.eForms.VO;
using JalvaTec.Manager.Connector.Settings.Business;
using JalvaTec.Manager.Connector.Settings.Constants;
using JalvaTec.Utilities.Document;
using Newtonsoft.Json;

#endregion

namespace JalvaTec.eForms.Connector.Settings.Controls.Document {
    internal class StatisticsExportDataManager : ITabDataManager {
        #region IDataManager Members

        public void AddData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EditData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DuplicateData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe() {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both the connection type and the flag are ignored. Each call builds a separate control
        /// instance, so no state is shared between calls.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false) {
            return new StatisticsExportControl();
        }

        /// <summary>
        /// The caption is a fixed literal, returned as-is without any localization lookup.
        /// </summary>
        public string Description() {
            return "Exportar Estatísticas";
        }

        /// <summary>
        /// Returns a newly constructed message with no properties set here.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage() {
            return new MainToolTipMessage();
        }

        /// <summary>
        /// All four editing flags are set to false, so this tab reports none of those actions as
        /// available.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled() {
            return new ActionButtonEnabled {
                Add = false,
                Edit = false,
                Duplicate = false,
                Remove = false
            };
        }

        public void SyncConnnectorInstances() {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
