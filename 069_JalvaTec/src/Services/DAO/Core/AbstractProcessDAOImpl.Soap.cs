/*
 * Records one SOAP exchange as a row in TBSOAP, together with the split parts of a company
 * registration number. AddSoap takes that number from the value object when it is filled and
 * otherwise extracts it from the access key, then hands it to HelperXml for splitting. The insert
 * runs on the inherited connection and transaction, so the caller must have them open and decides
 * whether the row is committed.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Data;


namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO
    {
        private log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);

        protected AbstractProcessDAOImpl()
        {

        }

        public virtual void AddSoap(SoapVO soap)
        {

            string chave = soap.Chave;
            string cnpjStr = null;
            string cnpjBase = null;
            string cnpjDv = null;
            CNPJCPFAlfanumerico cnpjCpfVo;





            // When no number is supplied it is read from the key; the other values that call fills
            // in are ignored here.
            if (string.IsNullOrWhiteSpace(soap.Cnpj?.ToString()))
            {
                string cpf, serie;
                HelperXml.GetDocumentNumberFields(chave, out cnpjStr, out cnpjBase, out cpf, out serie, out cnpjDv);
            }

            else if (!string.IsNullOrWhiteSpace(soap.Cnpj))
            {
                // Pads to fourteen characters, so "123" becomes "00000000000123".
                cnpjStr = soap.Cnpj.PadLeft(14, '0');
            }

            // The split result may be null, which is checked below before any of its parts are
            // read.
            cnpjCpfVo = HelperXml.GetParamsCNPJAlfa(cnpjStr);

            string sql = @" INSERT INTO TBSOAP
                                (TIPOFILIAL, DATA, ENVELOPE, RETORNO, STATUS, CHAVE, TIPOPROCESSO, XML, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV)
                            VALUES 
                                ({0}TIPOFILIAL, {0}DATA, {0}ENVELOPE, {0}RETORNO, {0}STATUS, {0}CHAVE, {0}TIPOPROCESSO, {0}XML, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            // Replaces each {0} with the provider's parameter prefix, so one statement text serves
            // whichever database provider is configured.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "TIPOFILIAL", soap.TipoFilial },
                { "DATA", soap.Data },
                { "ENVELOPE", soap.Envelope },
                { "RETORNO", soap.Retorno },
                { "STATUS", soap.Status },
                { "CHAVE", soap.Chave },
                { "TIPOPROCESSO", soap.TipoProcesso },
                { "XML", soap.Xml }
            };

            // All four number columns are always bound, as DBNull when no number was found or it
            // could not be split, because the statement names every placeholder.
            if (!string.IsNullOrWhiteSpace(cnpjStr) && cnpjCpfVo != null)
            {
                dbParameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(cnpjCpfVo?.CnpjStr) ? (object)cnpjCpfVo.CnpjStr : DBNull.Value);
                dbParameters.Add("CNPJBASE", cnpjCpfVo.CnpjBase.HasValue ? (object)cnpjCpfVo.CnpjBase.Value : DBNull.Value);
                dbParameters.Add("CNPJORDEM", cnpjCpfVo.CnpjOrdem.HasValue ? (object)cnpjCpfVo.CnpjOrdem.Value : DBNull.Value);
                // The check digit is bound as an integer.
                dbParameters.Add("CNPJDV", cnpjCpfVo.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjCpfVo.CnpjDv.Value) : DBNull.Value);
            }
            else
            {
                dbParameters.Add("CNPJSTR", DBNull.Value);
                dbParameters.Add("CNPJBASE", DBNull.Value);
                dbParameters.Add("CNPJORDEM", DBNull.Value);
                dbParameters.Add("CNPJDV", DBNull.Value);
            }

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dbParameters, false);
        }

        
    }
}
