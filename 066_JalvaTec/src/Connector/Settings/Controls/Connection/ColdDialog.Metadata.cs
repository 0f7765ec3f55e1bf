using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.Cold;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// The two metadata steps of the Cold connection dialog (G3): "Gerenciar" edits the connection's metadata
    /// fields in ColdManagerMetaData; "Salvar e compilar" creates the Cold tables of the saved metadata (or, on a
    /// compiled connection, adds the fields added since), and marks the connection compiled.
    /// </summary>
    public partial class ColdDialog
    {
        private void GerenciaCampos()
        {
            string xml = string.IsNullOrEmpty(this.XmlReturned) ? this._cold.metadataFile : this.XmlReturned;

            using (ColdManagerMetaData dialog = new ColdManagerMetaData(this._cold))
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    ColdMetadataVO current = new ColdMetadataVO();
                    current.LoadFields(xml);
                    // The connection's own id, so the duplicate-name check does not find this connection's stored metadata.
                    current.oid = this._cold.id;
                    dialog.Cold = current;

                    // The fields the connection had when first managed: a compiled table gets only those added since.
                    if (this._coldmetadataoriginal.fields.Count == 0)
                        this._coldmetadataoriginal.LoadFields(xml);
                }

                if (dialog.ShowDialog(this) != DialogResult.OK || !dialog.Modified)
                    return;

                this.XmlReturned = dialog.XmlReturn;
                // The form chosen in the metadata dialog goes to the connection through its Form Id box; with none
                // chosen the connection keeps its own, else -1 (stored as NULL).
                this.txtformid.Value = dialog.ColdFormId > 0 ? dialog.ColdFormId : (this._cold.formid > 0 ? this._cold.formid : -1);
                this._coldmetadataalterado = new ColdMetadataVO();
                this._coldmetadataalterado.LoadFields(this.XmlReturned);
                this._coldmetadata = this._coldmetadataalterado;
                this._coldmetadataalterar = new ColdMetadataVO();
                if (this._cold.compiled == 1)
                    this.ComparaMedata();
            }

            this.DoOperation();
        }

        private void Compila()
        {
            this._coldService.ConnectionData = this._cold;

            if (this._cold.compiled != 1)
            {
                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(this._cold.metadataFile);
                this._coldService.CheckColdTableName(this._cold.tablename);
                this._coldService.CreateMetadataTable(this._cold.metadataFile, this._cold.tablename, metadata.AllowMultiplePages);
                this._coldService.CreateEventTable(this._cold.tablename);
                this._cold.compiled = 1;

                // As a save of a compiled connection: the nullify and delivery receipt tables it asks for, then the update.
                this.EditCold();
            }
            else if (this._coldmetadataalterar.fields.Count > 0)
            {
                this._coldService.AlterMetadataTable(this._cold.metadataFile, this._coldmetadataalterar);
                this._coldmetadataalterar = new ColdMetadataVO();
                this.service.UpdateColdConnection(this._cold);
            }

            ConnectorMain.Instance.ShowMessage("Conexão compilada com sucesso.", MessageEnum.Information);
        }
    }
}
