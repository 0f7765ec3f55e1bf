/*
 * Loads fixed-width text lines into the TempKeys table with a single Oracle INSERT ALL statement,
 * run on the inherited connection and transaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Util;
using System;
using System.Text;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleEntryDocumentDAOImpl : AbstractEntryDocumentDAOImpl
    {
        /// <summary>
        /// Each line must be at least 35 characters long. Zero-based columns 6-19 hold the CNPJ,
        /// 20-21 the model, 22-24 the series, 25-33 the document number and 34 the emission type. A
        /// shorter line makes Substring throw, and non-digit text makes Convert throw, before any
        /// SQL runs.
        /// </summary>
        public override void InsertDataTemporayTable(string[] lines)
        {
            // Records that at least one INTO clause was added; with an empty array the statement
            // is never executed, since INSERT ALL needs an INTO clause.
            bool counter = false;

            StringBuilder builder = new StringBuilder();

            builder.AppendLine("INSERT ALL");
            foreach (var line in lines)
            {
                var model = Convert.ToInt32(line.Substring(20, 2));
                var serie = Convert.ToInt32(line.Substring(22, 3));
                var docNumber = Convert.ToInt64(line.Substring(25, 9));
                var emissiontype = Convert.ToInt32(line.Substring(34, 1));
                var cnpj = HelperXml.GetParamsCNPJAlfa(line.Substring(6, 14));

                // Values are written into the SQL text as literals, with NULL for a missing CNPJ
                // part.
                string cnpjBase = cnpj?.CnpjBase.HasValue == true ? $"{cnpj.CnpjBase.Value}" : "NULL";
                string cnpjOrdem = cnpj?.CnpjOrdem.HasValue == true ? cnpj.CnpjOrdem.Value.ToString() : "NULL";
                string cnpjDv = cnpj?.CnpjDv.HasValue == true ? Convert.ToInt32(cnpj.CnpjDv.Value).ToString() : "NULL";

                builder.AppendLine(@"INTO TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) VALUES " +
                    $"({docNumber}, {serie}, {emissiontype}, {model}, {cnpjBase}, {cnpjOrdem}, {cnpjDv})");
                counter = true;
            }
            // INSERT ALL requires a subquery; dual yields one row, so each INTO clause inserts
            // once.
            builder.AppendLine("SELECT * FROM dual");

            if (counter)
            {
                var commandBuffer = builder.ToString();

                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, commandBuffer);
            }
        }
    }
}
