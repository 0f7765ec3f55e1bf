/*
 * A user control that lists logos in a read-only grid, filters them by name as the filter text
 * changes, and opens an edit dialog on double-click. RefreshAll rebuilds the grid's table from the
 * AllLogos cache, which reloads from the service whenever it is empty. SelectLogo maps the
 * selected row back to a cached logo by id.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinListView;
using Telerik.WinControls;
using JalvaTec.License.SupportComponent;
using JalvaTec.eForms.Services.Business.Logos;

namespace JalvaTec.Connector.Settings.Controls.Logos
{
   public partial class LogoControl : UserControl
   {

      #region Fields

      private ILogoService _logoService;

      #endregion

      #region Constructor

      public LogoControl()
      {
         InitializeComponent();

         // Resolved before RefreshAll, since the AllLogos getter calls the service on first read.
         _logoService = (ILogoService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.LogoService);

         RefreshAll();
      }

      #endregion

      internal void RefreshAll()
      {
         dtLogo.Rows.Clear();
         // Emptying the cache forces the next AllLogos read to fetch again, so each refresh shows
         // current data.
         AllLogos = Enumerable.Empty<LogoVO>();

         //Filter
         if (!String.IsNullOrWhiteSpace(txtFilterRegisters.Text))
         {
            // The getter loads the full list, then the case-insensitive match replaces the cache
            // with the filtered list; filter "abc" keeps "ABC Ltda" and "xabc".
            AllLogos = AllLogos.Where(x => x.Name.Contains(txtFilterRegisters.Text, StringComparison.OrdinalIgnoreCase)).ToList();
         }

         // With a filter, _allLogos already holds the filtered list; without one, this read loads
         // the full list.
         foreach (LogoVO logo in String.IsNullOrWhiteSpace(txtFilterRegisters.Text) ? AllLogos : _allLogos)
         {
            dtLogo.Rows.Add(logo.Id, logo.Name);
         }
      }

      /// <summary>
      /// Any read while the backing sequence is empty triggers a service call and stores its
      /// result.
      /// </summary>
      public IEnumerable<LogoVO> AllLogos { get => !_allLogos.Any() ? _allLogos = _logoService.GetLogos() : _allLogos; set => _allLogos = value; }

      #region Selected Values


      internal LogoVO SelectLogo()
      {
         ArrayList selectedRows = Utility.RowsSelecteds(dgLogo);
         if (selectedRows.Count == 0) return null;

         UltraGridRow rowSelected = (UltraGridRow)selectedRows[0];

         if (rowSelected.Cells == null)
            return null;
         Int64 id = Convert.ToInt64(rowSelected.Cells["ID"].Value);

         return AllLogos
            .Where(x => x.Id == id).FirstOrDefault();
      }

      private IEnumerable<LogoVO> _allLogos = new List<LogoVO>();

      #endregion

      private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
      {
         RefreshAll();
      }

      private void dgLogo_MouseDoubleClick(object sender, MouseEventArgs e)
      {
         if (ParentForm is MainForm)
         {
            LogoVO logo = SelectLogo();
            if (logo != null)
            {
               // The dialog edits a copy fetched again by id, not the cached list entry.
               LogoDialog dialog = new LogoDialog(_logoService.GetLogoById(logo.Id));
               dialog.Text = "Editar logotipo";
               if (dialog.ShowDialog() == DialogResult.OK)
               {
                  if (!_logoService.SaveLogo(dialog.Logo))
                     MessageBox.Show("Não foi possível salvar o logotipo.", dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                  // Reloads after an OK whether or not the save succeeded.
                  RefreshAll();
               }

               //Limpa a barra de status
               ConnectorMain.Instance.ShowMessage(String.Empty, MessageEnum.None);
            }
         }
      }
   }
}
