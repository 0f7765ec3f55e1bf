/*
 * Runs the NF-e register consultation against a SEFAZ web service, and stores and lists the
 * results. OnlyConsultRegister first calls ValidateConsult. That method resolves the job's NFe
 * output connection, switching to an SVRS connection for the consulted UF when enabled, and
 * returns a locally coded error if the URL, header or certificate is missing. Otherwise
 * OnlyConsultRegister builds the request XML, calls the web service and deserializes the reply
 * into RetConsultRegisterVO; any exception becomes code 1003. ConsultRegisterAndSave adds
 * persistence of selected replies. The remaining methods hand filters or records straight to the
 * consult-register DAO on a fresh connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.RegisterConsult;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.Util;


namespace JalvaTec.eForms.Services.Business.ConsultRegister
{
    public class ConsultRegisterServiceImpl : IConsultRegisterService
    {
        /// <summary>
        /// Each service instance creates its own output connection service, which is used only for
        /// the SVRS connection lookup.
        /// </summary>
        private readonly IOutputConnectionService _outputConnectionService = new OuputConnectionServiceImpl();

        public RetConsultRegisterVO OnlyConsultRegister(ConsultRegisterFilterVO filter)
        {
            try
            {

                // An empty Cstat from ValidateConsult means every precondition passed. A non-empty
                // code (1001 or 1002) is returned to the caller in the same shape as a web-service
                // reply.
                var validate = this.ValidateConsult(filter);

                if (!string.IsNullOrEmpty(validate.InfCons.Cstat))
                {
                    return validate;
                }
                        
                // The job's output connection must be an NfeConnectionVO. Any other type throws
                // InvalidCastException, which the catch below turns into code 1003.
                var nfeConfig = (NfeConnectionVO)filter.Job.TORRELIOLinkComponent.OutputConnection;

                //Verifica Conexão do Serviço da SVRS
                if (nfeConfig.IsSVRSEnabled)
                {
                    // This repeats the SVRS resolution already done in ValidateConsult, because
                    // that method returns only the status object, not the chosen connection.
                    // ConsultUF is passed as its integer text, so 43 becomes "43". With no match,
                    // or a null list, the job's own connection is kept.
                    var svrsConnection = _outputConnectionService.FindAllNfeConnectionsByUF(filter.ConsultUF.ToString(), nfeConfig.ambientType.ToString())?.FirstOrDefault();

                    if (svrsConnection != null)
                    {
                        nfeConfig = svrsConnection;
                    }
                }

                // CabRegisterConsult, which ValidateConsult has checked is non-empty, is passed
                // both to the XML builder and to the web-service call.
                var aox = nfeConfig.CabRegisterConsult;

                var strDataXml = HelperXml.CreateXmlConsultRegister(nfeConfig, filter.ConsultCNPJ, filter.ConsultCPF, filter.ConsultIE, aox, filter.ConsultUF);

                var retorno = WSNFeManager.CallRegisterConsult(nfeConfig, filter.Job.CertName, strDataXml,aox);
                
              
                // The raw reply is deserialized using the XmlRoot mapping of RetConsultRegisterVO.
                // A reply that does not match that mapping throws and ends in the 1003 result.
                var retConsultRegisterVO = (RetConsultRegisterVO)CoreUtil.Deserialize(retorno, typeof(RetConsultRegisterVO));

                return retConsultRegisterVO;
            }
            catch (System.Exception exception)
            {
                // Logs the exception and returns a synthetic reply instead of rethrowing, so
                // callers see every failure as a Cstat value.
                uUtil.WriteExceptionOnEventViewer(exception);
                 return   new RetConsultRegisterVO { InfCons = new RetInfConsultRegisterVO { Cstat = "1003", XMotivo = "Houve um problema ao tentar estabelecer uma conexão com o WS NfeConsultaCadastro" } };
            }
        }

        /// <summary>
        /// Resolves the same effective connection as OnlyConsultRegister, then checks in order: URL
        /// and header present (1001), then a certificate name on the job (1002). The first failure
        /// wins, so a job missing both gets 1001.
        /// </summary>
        private RetConsultRegisterVO ValidateConsult(ConsultRegisterFilterVO filter)
        {
            var nfeConfig = (NfeConnectionVO)filter.Job.TORRELIOLinkComponent.OutputConnection;

            //Verifica Conexão do Serviço da SVRS
            if (nfeConfig.IsSVRSEnabled)
            {
                var svrsConnection = _outputConnectionService.FindAllNfeConnectionsByUF(filter.ConsultUF.ToString(), nfeConfig.ambientType.ToString())?.FirstOrDefault();

                if (svrsConnection != null)
                {
                    nfeConfig = svrsConnection;
                }
            }

            if (string.IsNullOrEmpty(nfeConfig.NfeRegisterConsult) || string.IsNullOrEmpty(nfeConfig.CabRegisterConsult))
            {
                return new RetConsultRegisterVO { InfCons = new RetInfConsultRegisterVO { Cstat = "1001", XMotivo = "Conexão de saída sem a URL/versão do WS NfeConsultaCadastro" } };
            }
            else if (string.IsNullOrEmpty(filter.Job.CertName))
            {
                return new RetConsultRegisterVO { InfCons = new RetInfConsultRegisterVO { Cstat = "1002", XMotivo = "O Certificado ligado ao job não foi encontrado" } };
            }
            // An empty Cstat is the success marker tested by OnlyConsultRegister.
            return new RetConsultRegisterVO { InfCons = new RetInfConsultRegisterVO { Cstat = string.Empty } };
        }


        public RetConsultRegisterVO ConsultRegisterAndSave(ConsultRegisterFilterVO filter)
        {
            var retConsultRegister = this.OnlyConsultRegister(filter);
            // Only Cstat 111 or 112 triggers saving. Local error codes and every other reply are
            // returned without being stored.
            if (retConsultRegister.InfCons.Cstat.IsEqualsAny("111", "112"))
            {
                this.SaveConsultRegister(retConsultRegister, filter.User);
            }
            return retConsultRegister;
        }

        public void SaveConsultRegister(RetConsultRegisterVO retConsultRegister, User.UserEntityDTO user)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                // No transaction is passed, so the save runs on the plain open connection.
                IConsultRegisterDAO dao = (IConsultRegisterDAO)provider.GetDAO(DAOConst.ConsultRegisterDAO, connection);
                dao.SaveConsultRegister(retConsultRegister, user);
            }
        }

        public int CountAllConsultRegister(ConsultRegisterFilterVO filterData)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IConsultRegisterDAO dao = (IConsultRegisterDAO)provider.GetDAO(DAOConst.ConsultRegisterDAO, connection);
                return dao.CountAllConsultRegister(filterData);
            }
        }

        public List<ConsultRegisterVO> FindAllConsultRegister(ConsultRegisterFilterVO filterData)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IConsultRegisterDAO dao = (IConsultRegisterDAO)provider.GetDAO(DAOConst.ConsultRegisterDAO, connection);
                return dao.FindAllConsultRegister(filterData);
            }
        }

        /// <summary>
        /// Retorna uma lista de consultas de cadastro pendentes de envio/resposta da SEFAZ.
        /// </summary>
        /// <returns>Lista de consultas de cadtro com status Pendente ou aguardando resposta</returns>
        public List<RegisterConsultVO> GetPendingRegisterConsults()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IConsultRegisterDAO dao = (IConsultRegisterDAO)provider.GetDAO(DAOConst.ConsultRegisterDAO, connection);
                return dao.GetPendingRegisterConsults();
            }
        }

        /// <summary>
        /// Atualiza uma consulta de cadastro.
        /// </summary>
        /// <param name="consult">Consulta de cadastro a ser atualizada</param>
        public void UpdateRegisterConsults(RegisterConsultVO consult)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IConsultRegisterDAO dao = (IConsultRegisterDAO)provider.GetDAO(DAOConst.ConsultRegisterDAO, connection);
                dao.UpdateRegisterConsults(consult);
            }
        }
    }
}
