/*
 * Builds the expected indexes for one Cold connection as a single DataTableVO named after the
 * connection's table, which holds the serialized connection. The connection's special kind picks a
 * fixed set of indexes; each is built by Add with its columns and a matching CREATE INDEX script.
 * Every kind other than None also gets one serial-number index, so a None connection yields a
 * table with no indexes. Tables always holds exactly this one entry.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// The expected indexes of one compiled Cold connection's document table, for the index comparison (G20),
    /// as 069's DataTableBuild lists those of the eForms database: the indexes the Cold DAO creates when it
    /// compiles a table of the connection's special kind (AbstractColdDAOImpl.CreateIndexes).
    /// </summary>
    public class ColdDataTableBuild
    {
        public List<DataTableVO> Tables { get; private set; }

        public ColdDataTableBuild(ColdDatabaseConnectionVO connection)
        {
            Tables = new List<DataTableVO>();
            string table = connection.TableName;
            DataTableVO document = new DataTableVO(table, connection.Serialize());
            // This is the number column for NFe; CTe, CTeOS and MDFe replace it before the
            // serial-number index is added, and a kind with no case here keeps IDE_NNF.
            string serieNumber = "IDE_NNF";

            switch (connection.SpecialMetadataKind)
            {
                case SpecialMetadataKind.NFe:
                    Add(document, table + "_nfe_cold_idx01", "HashCode");
                    // With multiple pages, DOCSEQUENCE sits between the number and LASTINTERACTION
                    // in idx02.
                    if (connection.AllowMultiplePages)
                        Add(document, table + "_nfe_cold_idx02", "IDE_NNF", "DOCSEQUENCE", "LASTINTERACTION");
                    else
                        Add(document, table + "_nfe_cold_idx02", "IDE_NNF", "LASTINTERACTION");
                    Add(document, table + "_nfe_cold_idx03", "IDE_DEMI", "DEST_XNOME", "LASTINTERACTION");
                    Add(document, table + "_nfe_cold_idx04", "IDE_DEMI", "IDE_NNF", "LASTINTERACTION");
                    Add(document, table + "_nfe_cold_idx05", "IDE_DEMI", "EMIT_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_nfe_cold_idx06", "IDE_DEMI", "DEST_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_nfe_cold_idx07", "IDE_DEMI", "DEST_CPF", "LASTINTERACTION");
                    Add(document, table + "_nfe_cold_idx08", "IDE_DEMI", "IDE_FINNFE", "LASTINTERACTION");
                    break;
                case SpecialMetadataKind.CTe:
                    serieNumber = "IDE_NCT";
                    Add(document, table + "_cte_cold_idx01", "HashCode");
                    Add(document, table + "_cte_cold_idx02", "IDE_NCT", "DocSequence", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx03", "IDE_DHEMI", "DEST_XNOME", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx04", "IDE_DHEMI", "IDE_NCT", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx05", "IDE_DHEMI", "EMIT_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx06", "IDE_DHEMI", "DEST_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx07", "IDE_DHEMI", "DEST_CPF", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx08", "IDE_DHEMI", "EXPED_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx09", "IDE_DHEMI", "RECEB_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx10", "IDE_DHEMI", "TOMADOR_CNPJ", "LASTINTERACTION");
                    break;
                // CTeOS has no HashCode index and uses the _cte_cold_ prefix for numbers 02 to 06.
                case SpecialMetadataKind.CTeOS:
                    serieNumber = "IDE_NCT";
                    Add(document, table + "_cte_cold_idx02", "IDE_NCT", "DocSequence", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx03", "IDE_DHEMI", "IDE_NCT", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx04", "IDE_DHEMI", "EMIT_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx05", "IDE_DHEMI", "TOMADOR_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_cte_cold_idx06", "IDE_DHEMI", "EMIT_IE", "LASTINTERACTION");
                    break;
                case SpecialMetadataKind.MDFe:
                    serieNumber = "IDE_NMDF";
                    Add(document, table + "_mdfe_cold_idx01", "HashCode");
                    Add(document, table + "_mdfe_cold_idx02", "IDE_NMDF", "DocSequence", "LASTINTERACTION");
                    Add(document, table + "_mdfe_cold_idx03", "IDE_DHEMI", "IDE_NMDF", "LASTINTERACTION");
                    Add(document, table + "_mdfe_cold_idx04", "IDE_DHEMI", "EMIT_CNPJ", "LASTINTERACTION");
                    Add(document, table + "_mdfe_cold_idx05", "IDE_DHEMI", "EMIT_IE", "LASTINTERACTION");
                    break;
            }

            // For a table named NFE of kind NFe, this adds IDX_NFE_ideid on IDE_SERIE, IDE_NNF,
            // IDE_ID.
            if (connection.SpecialMetadataKind != SpecialMetadataKind.None)
                Add(document, "IDX_" + table + "_ideid", "IDE_SERIE", serieNumber, "IDE_ID");

            Tables.Add(document);
        }

        /// <summary>
        /// Columns keep the order they are passed in, both in the index and in the script: name
        /// NFE_nfe_cold_idx01 with HashCode gives "create index NFE_nfe_cold_idx01 on
        /// NFE(HashCode)".
        /// </summary>
        private static void Add(DataTableVO table, string name, params string[] columns)
        {
            DataTableIndexVO index = new DataTableIndexVO(name);
            index.Columns.AddRange(columns.Select(column => new DataTableColumnVO(column)));
            index.ScriptCreate = "create index " + name + " on " + table.Name + "(" + string.Join(", ", columns) + ")";
            table.Indexs.Add(index);
        }
    }
}
