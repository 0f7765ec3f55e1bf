/*
 * Loads fixed-width key lines into the TempKeys table on Informix. It builds one INSERT per line
 * and sends them all as one batch on the base class's connection and transaction; nothing runs
 * when lines is empty.
 */
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxEntryDocumentDAOImpl : AbstractEntryDocumentDAOImpl
    {
        public override void InsertDataTemporayTable(string[] lines)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string line in lines)
            {
                // Fields are cut by position: the CNPJ from index 6 for 14 characters, model at
                // 20–21, serie at 22–24, document number at 25–33, and a single event type digit
                // at 34, which is stored in EMISSIONTYPE. A line shorter than 35 characters makes
                // Substring throw.
                int model = System.Convert.ToInt32(line.Substring(20, 2));

                int serie = System.Convert.ToInt32(line.Substring(22, 3));

                long documentNumber = System.Convert.ToInt64(line.Substring(25, 9));

                int eventType = System.Convert.ToInt32(line.Substring(34, 1));

                CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(line.Substring(6, 14));
                
                builder.AppendLine("INSERT INTO TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) "
                                + $"VALUES ({documentNumber}, {serie}, {eventType}, {model}, {(cnpj?.CnpjBase.HasValue == true ? cnpj.CnpjBase.Value.ToString() : "NULL")}, {(cnpj?.CnpjOrdem.HasValue == true ? cnpj.CnpjOrdem.Value.ToString() : "NULL")}, {(cnpj?.CnpjDv.HasValue == true ? System.Convert.ToInt32(cnpj.CnpjDv.Value).ToString() : "NULL")});");
            }

            string sql = builder.ToString();
            if(builder.Length > 0)
                DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
        }
        
    }   
}
