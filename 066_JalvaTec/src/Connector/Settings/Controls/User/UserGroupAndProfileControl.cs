/*
 * Shows users, groups and profiles in a grid with a name filter. RefreshAll reloads everything
 * from the user service, keeps rows whose name contains the filter text, and adds a readable TYPE
 * label. Selected() turns the selected grid row into a UserComponent fetched from the service.
 * Select and Delete update the grid in place for the data managers. Double-clicking a row edits it
 * the same way the edit action does, but also reloads the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.Services.Business.User;



using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using System.Data.SqlClient;


namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserGroupAndProfileControl : UserControl
    {
        #region Propriedades

        private IUserService _userService;

        #endregion

        #region Construtor

        /// <summary>
        /// InitializeComponent must come first, because RefreshAll reads the filter textbox and
        /// binds the grid.
        /// </summary>
        public UserGroupAndProfileControl()
        {
            InitializeComponent();


            this._userService = (IUserService)Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(Services.Business.ServiceConst.User);

            RefreshAll();

            // Limits the grid to a single row scroll region.
            userGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Runs on construction, on each filter change and after inserts. Each run fetches all
        /// records from the service and binds a new table.
        /// </summary>
        internal void RefreshAll()
        {
            DataSet temp = _userService.FindAll();
            // The column is added before Clone so the empty copy includes TYPE, and each source
            // ItemArray has the same number of values as the copy's rows.
            temp.Tables[0].Columns.Add("TYPE");
             
            DataTable dt = temp.Tables[0].Clone();

            foreach(DataRow r in temp.Tables[0].Rows){
                String name = r["name"].ToString();
                // Matching ignores case and looks for a substring. Example: the filter "adm" keeps
                // "Administrador". An empty filter keeps every row.
                if (String.IsNullOrEmpty(txtFilterRegisters.Text) || name.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                {
                    DataRow tempRow = dt.NewRow();
                    tempRow.ItemArray = r.ItemArray;
                    
                    // A KIND value that is not User, Group or Profile leaves TYPE empty.
                    switch ((UserComponentKindEnum)Convert.ToInt32(r["KIND"]))
                    {                         
                        case UserComponentKindEnum.User: tempRow["TYPE"] = "Usuário";  break;
                        case UserComponentKindEnum.Group: tempRow["TYPE"] = "Grupo"; break;
                        case UserComponentKindEnum.Profile:  tempRow["TYPE"] = "Perfil"; break;
                        default: break;

                    }
                    
                    dt.Rows.Add(tempRow);

                }                      
            }

            userGrid.DataSource = dt;
            userGrid.DataBind();
 
        }

        /// <summary>
        /// Only the Name cell of the first selected row changes; other columns keep their old
        /// values until the next RefreshAll.
        /// </summary>
        internal void Select(UserComponent user)
        {
            userGrid.BeginUpdate();

            // If no row is selected, Rows[0] throws, and the finally block still calls EndUpdate
            // so the grid resumes painting.
            try
            {
                userGrid.Selected.Rows[0].Cells["name"].Value = user.Name;
            }
            finally
            {
                userGrid.EndUpdate();
            }
        }

        internal void Delete()
        {
            userGrid.BeginUpdate();

            try
            {
                var rowToDelete = userGrid.Selected.Rows[0];
                // The row that will take the selection is found before the delete: the next row if
                // there is one, otherwise the previous row.
                var row = rowToDelete.GetSibling(SiblingRow.Next) ?? rowToDelete.GetSibling(SiblingRow.Previous);
                // The false argument skips the grid's own confirmation, since RemoveData has
                // already asked the user.
                rowToDelete.Delete(false);
                if (row != null)
                {
                    userGrid.ActiveRow = row;
                    userGrid.ActiveRow.Selected = true;
                }

            }
            finally
            {
                userGrid.EndUpdate();
            }
        }

        /// <summary>
        /// Returns null when no row is selected. Otherwise it fetches a new UserComponent from the
        /// service using the row's ID cell.
        /// </summary>
        public UserComponent Selected()
        {

            SelectedRowsCollection collection = userGrid.Selected.Rows;
            if (collection == null || collection.Count == 0)
                return null;

            if (collection[0].Cells == null)
                return null;


            int id = Convert.ToInt32(collection[0].Cells["ID"].Value);



            UserComponent user = _userService.FindUser(id);
            // For groups, the member users are loaded too, so callers receive the group together
            // with its members.
            if (user.Kind.Equals(UserComponentKindEnum.Group))
                _userService.LoadGroupUsers((UserGroupVO)user);



            return user;
        }
          

        #endregion

        /// <summary>
        /// Applies the same name check as EditData before opening the dialog for the selected row.
        /// </summary>
        private void userGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {            
            var selected = Selected();

            if (selected != null)
            {

                if (selected.Name == "nddmaster")
                {
                    Settings.Util.Utility.ShowError("Não é possível editar as informações do usuário nddmaster");
                    return;
                }

                UserGroupAndProfileDialog dialog = new UserGroupAndProfileDialog();
                dialog.UserComponent = selected;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _userService.UpdateUser(selected, dialog.DeleteColdProfiles);

                    Select(selected);

                    // Unlike EditData, this path also reloads the whole grid after the update.
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Every change to the filter text reloads all records from the service and filters them
        /// again.
        /// </summary>
        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }  
    }
}
