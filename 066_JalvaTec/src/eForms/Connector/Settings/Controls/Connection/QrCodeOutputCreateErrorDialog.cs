/*
 * Shows a window with a database script that the user can run by hand after the automatic update
 * of the CT-e and MDF-e connection tables failed, as the labels in its layout say, and lets the
 * user copy that script. The constructor first builds the controls and then checks which provider
 * type the shared DatabaseContext reports. It calls at most one of three loaders, and each loader
 * writes a fixed script into the multi-line text box. The SQL Server and Oracle scripts add the QR
 * code URL and CABVERSIONQRCODE columns and then fill them, while the Informix script only adds
 * the columns. The copy button reads the text box at the moment of the click.
 */
#region

using System;
using System.Windows.Forms;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Provider;

#endregion

namespace JalvaTec.eForms.Connector.Settings.Controls.Connection
{
    public partial class QrCodeOutputCreateErrorDialog : Form
    {
        /// <summary>
        /// The script is picked once, here, from the provider that is active when the dialog is
        /// built. Nothing reloads it later, so the dialog must be created after DatabaseContext has
        /// its provider set.
        /// </summary>
        public QrCodeOutputCreateErrorDialog()
        {
            // This call must run before any loader. txtMsg only exists after InitializeComponent
            // has created it, and each loader assigns txtMsg.Text, so calling a loader first would
            // throw a NullReferenceException.
            InitializeComponent();

            // The provider is read through the shared DatabaseContext.Instance, not passed in, so
            // the choice of script follows whatever database that global context currently points
            // at.
            var provider = DatabaseContext.Instance.Provider;

            // The is checks also match subclasses of these provider types, and the first match
            // wins, so the order SQL Server, Oracle, Informix decides the result for any type that
            // derives from more than one of them. If Provider is null or of some other type, every
            // is test is false, no loader runs and txtMsg stays empty.
            if(provider is ConnectorSqlServerProvider)
            {
                // The SQL Server branch gets the only script that checks INFORMATION_SCHEMA before
                // adding columns, so running it a second time skips the column step and repeats
                // the updates.
                LoadSqlServerScripts();
            }
            else
            if(provider is ConnectorOracleProvider)
            {
                // Oracle gets semicolon-terminated statements and CALL syntax instead of T-SQL
                // batches, because the SQL Server text with GO and IF NOT EXISTS would not run
                // there as written.
                LoadOraclScripts();
            }
            else 
            if(provider is ConnectorInformixProvider)
            {
                // Informix gets plain ALTER TABLE statements, and no procedure call is involved in
                // this script.
                LoadIfxScripts();
            }
        }

        /// <summary>
        /// Builds the T-SQL script and shows it in txtMsg. Before anyone runs it, the target
        /// database must have a procedure named createcolumn that accepts a table name, column
        /// name, type text and null text, because the script calls it by that name.
        /// </summary>
        private void LoadSqlServerScripts()
        {
            // The builder gets a single Append, so the result is just the verbatim literal. Extra
            // Append calls could add more script in order.
            var sqlScripts = new System.Text.StringBuilder();

            // Inside this verbatim C# string, line breaks and indentation are kept as typed,
            // single quotes need no escaping, and a double quote would have to be written twice.
            // The GO lines are batch separators that SSMS and sqlcmd understand, not T-SQL
            // statements. They matter here because SQL Server compiles a whole batch before it
            // runs it, so an UPDATE that names CTEQRCODE in the same batch as the code that
            // creates the column would fail when the column does not yet exist. Each CTe UPDATE
            // targets one UF and AMBIENTTYPE pair, and the MDFe UPDATE has no WHERE, so it sets
            // every row.
            sqlScripts.Append(@"/********************************************************************************************************************/
/************************************  Saídas CTe Padrão  ***********************************************************/
/********************************************************************************************************************/

IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'TBCTECONNECTION' AND COLUMN_NAME = 'CTEQRCODE')
                              BEGIN
                                 execute createcolumn 'TBCTECONNECTION', 'CTEQRCODE', 'VARCHAR(255)', 'null'
                              END;
                  IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'TBCTECONNECTION' AND COLUMN_NAME = 'CABVERSIONQRCODE')
                              BEGIN
                                 execute createcolumn 'TBCTECONNECTION', 'CABVERSIONQRCODE', 'VARCHAR(20)', 'null'
                              END;                         
                  
GO
             BEGIN
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 12 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 27 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 13 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 29 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 23 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 53 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 32 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 52 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 21 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 15 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 25 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 22 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 33 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 24 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 11 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 43 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 42 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 17 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 16 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 14 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 26 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 35 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://portalcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml', CABVERSIONQRCODE = '3.00' WHERE UF = 31 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.dfe.ms.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 50 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://www.sefaz.mt.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 51 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.fazenda.pr.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 41 AND AMBIENTTYPE = 1
				  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 28 AND AMBIENTTYPE = 1
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 12 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 27 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 13 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 29 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 23 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 53 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 32 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 52 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 21 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 15 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 25 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 22 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 33 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 24 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 11 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 43 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 42 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 17 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 16 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 14 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 26 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 35 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://hcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml', CABVERSIONQRCODE = '3.00' WHERE UF = 31 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.dfe.ms.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 50 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.sefaz.mt.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 51 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.fazenda.pr.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 41 AND AMBIENTTYPE = 2
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 28 AND AMBIENTTYPE = 2
		      END;


/********************************************************************************************************************/
/************************************  Saídas MDFe Padrão  ***********************************************************/
/********************************************************************************************************************/

  
				  IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'TBMDFECONNECTION' AND COLUMN_NAME = 'MDFEQRCODE')
                              BEGIN
                                 execute createcolumn 'TBMDFECONNECTION', 'MDFEQRCODE', 'VARCHAR(255)', 'null'
                              END
                  IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'TBMDFECONNECTION' AND COLUMN_NAME = 'CABVERSIONQRCODE')
                              BEGIN
                                 execute createcolumn 'TBMDFECONNECTION', 'CABVERSIONQRCODE', 'VARCHAR(20)', 'null'
                              END
GO
				
				BEGIN			  				  
				  UPDATE TBMDFECONNECTION SET MDFEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode', CABVERSIONQRCODE = '3.00'
				END;");
            // Assigning Text replaces whatever the box held. Because the layout code does not make
            // the box read-only, the user can still edit the script before copying it.
            txtMsg.Text = sqlScripts.ToString();
        }

        /// <summary>
        /// Builds the Oracle script and shows it in txtMsg. It depends on a CREATECOLUMN procedure
        /// in the target schema with the same four arguments that the SQL Server script passes.
        /// </summary>
        private void LoadOraclScripts()
        {
            // As in the SQL Server loader, the builder only wraps one literal, and ToString
            // returns that text unchanged.
            var oracleScripts = new System.Text.StringBuilder();

            // Unlike the SQL Server script, the column calls here have no existence check in the
            // script itself, so what happens on a second run depends on how CREATECOLUMN treats a
            // column that already exists. The UPDATE list follows the same UF and AMBIENTTYPE
            // pairs and the same URL for each pair as the SQL Server script, except that the UF
            // 12, AMBIENTTYPE 1 statement appears twice. Running it twice just writes the same
            // values again. The final MDFe UPDATE has no WHERE and sets every row, and the script
            // contains no COMMIT, so whether the changes persist depends on the client's
            // autocommit setting.
            oracleScripts.Append(@"/********************************************************************************************************************/
                         /************************************  Saídas CTe Padrão  ***********************************************************/
                         /********************************************************************************************************************/

                  call CREATECOLUMN('TBCTECONNECTION', 'CTEQRCODE', 'VARCHAR(255)', 'null');
                  call CREATECOLUMN('TBCTECONNECTION', 'CABVERSIONQRCODE', 'VARCHAR(20)', 'null');
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 12 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 12 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 27 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 13 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 29 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 23 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 53 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 32 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 52 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 21 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 15 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 25 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 22 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 33 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 24 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 11 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 43 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 42 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 17 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 16 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 14 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 26 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 35 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://portalcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml', CABVERSIONQRCODE = '3.00' WHERE UF = 31 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.dfe.ms.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 50 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://www.sefaz.mt.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 51 AND AMBIENTTYPE = 1;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.fazenda.pr.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 41 AND AMBIENTTYPE = 1;                  
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 28 AND AMBIENTTYPE = 1;                  
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 12 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 27 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 13 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 29 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 23 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 53 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 32 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 52 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 21 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 15 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 25 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 22 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 33 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 24 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 11 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 43 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 42 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 17 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 16 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 14 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 26 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 35 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://hcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml', CABVERSIONQRCODE = '3.00' WHERE UF = 31 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.dfe.ms.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 50 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://homologacao.sefaz.mt.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 51 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'http://www.fazenda.pr.gov.br/cte/qrcode', CABVERSIONQRCODE = '3.00' WHERE UF = 41 AND AMBIENTTYPE = 2;
                  UPDATE TBCTECONNECTION SET CTEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/cte/qrCode', CABVERSIONQRCODE = '3.00' WHERE UF = 28 AND AMBIENTTYPE = 2;

                 
 /********************************************************************************************************************/
/************************************  Saídas MDFe Padrão  ***********************************************************/
/********************************************************************************************************************/

call CREATECOLUMN('TBMDFECONNECTION', 'MDFEQRCODE', 'VARCHAR(255)', 'null');
call CREATECOLUMN('TBMDFECONNECTION', 'CABVERSIONQRCODE', 'VARCHAR(20)', 'null');
                  UPDATE TBMDFECONNECTION SET MDFEQRCODE = 'https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode', CABVERSIONQRCODE = '3.00';");
            // The text box receives this script unchanged, including the extra indentation the
            // literal carries on its first lines.
            txtMsg.Text = oracleScripts.ToString();
        }

        /// <summary>
        /// Builds the Informix script, which only adds the QR code columns to both tables and sets
        /// no values in them.
        /// </summary>
        private void LoadIfxScripts()
        {
            // The variable name repeats the one in the SQL Server loader, but this builder holds
            // only the Informix text.
            var sqlScripts = new System.Text.StringBuilder();

            // BEFORE CTEEVENT and BEFORE MDFEEVENT place each new column ahead of an existing
            // column. Those two columns must therefore already exist in their tables, or the ALTER
            // statement fails. There is no existence check, so running the script again tries to
            // add columns that are already there.
            sqlScripts.Append(@"
/************************************  Atualização das Tabelas de CT-e  ********************************************/
ALTER TABLE TBCTECONNECTION ADD CTEQRCODE VARCHAR(255) BEFORE CTEEVENT;
ALTER TABLE TBCTECONNECTION ADD CABVERSIONQRCODE VARCHAR(20) BEFORE CTEEVENT;

/************************************  Atualização das Tabelas de MDF-e  ********************************************/
ALTER TABLE TBMDFECONNECTION ADD MDFEQRCODE VARCHAR(255) BEFORE MDFEEVENT;
ALTER TABLE TBMDFECONNECTION ADD CABVERSIONQRCODE VARCHAR(20) BEFORE MDFEEVENT;");
            // With this assignment the Informix text becomes the only content of the box, just as
            // the other loaders do with their scripts.
            txtMsg.Text = sqlScripts.ToString();
        }

        /// <summary>
        /// Wired to button1.Click in InitializeComponent. It copies the current contents of the
        /// box, not the original script, so any edits the user made are included.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws ArgumentNullException when the text is null or empty, which
            // is the case when no loader matched the provider and txtMsg was left blank. It also
            // needs an STA thread, which the WinForms UI thread that raises this click event
            // normally is.
            Clipboard.SetText(txtMsg.Text);
        }
    }
}
