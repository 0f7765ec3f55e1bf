using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Util.Log;
using log4net;
using Oblato.Parser;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    /// <summary>
    /// Implementação dos serviços de negócio do Front-End da Selderix.
    /// </summary>
    public class SelderixServiceImpl : ISelderixService, IBusinessService
    {
        #region IBusinessService Members

        /// <summary>
        /// Cached per service instance and used only by the seller, supplier, carrier and token
        /// lookups; every other method uses DatabaseContext.Instance.Provider.
        /// </summary>
        private IProvider _provider = null;

        /// <summary>
        /// Returns early once built, so SelderixReg's connection string is read only on the first
        /// lookup; later changes to it do not reach this instance.
        /// </summary>
        private void SetProvider()
        {
            if (_provider != null)
                return;

            // The cast exposes StringConnection and throws InvalidCastException if the context
            // returns another provider type.
            var provider = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(DBProviders.SQLServer);
            provider.StringConnection = SelderixReg.Instance.ConnectionString;
            _provider = (IProvider)provider;
        }

        #endregion

        /// <summary>
        /// Procura as informações do representante pelo seu RG.
        /// </summary>
        /// <param name="register">RG do representante a ser encontrado.</param>
        /// <returns>Objeto de representante preenchido, caso exista o representante com o RG. Caso contrário retornará nulo.</returns>
        public SellerVO FindSeller(int register)
        {
            SetProvider();

            // Unlike the methods on the shared provider, this path does not call OpenConnection;
            // the DAO is given DBProvider instead.
            using (var connection = _provider.CreateConnection())
            {
                var dao = (ISelderixDAO)_provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.DBProvider = _provider;
                return dao.FindSeller(register);
            }
        }


        public SellerVO FindSellerByCpf(string cpf)
        {
            SetProvider();

            using (var connection = _provider.CreateConnection())
            {
                var dao = (ISelderixDAO)_provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.DBProvider = _provider;
                return dao.FindSellerByCpf(cpf);
            }
        }

        /// <summary>
        /// Procura as informações do fornecedor pelo seu CNPJ ou CPF.
        /// </summary>
        /// <param name="CNPJorCPF">CNPJ ou CPF do fornecedor a ser encontrado.</param>
        /// <returns>Objeto preenchido de fornecedor caso exista, caso contrário retornará nulo.</returns>
        public SupplierVO FindSupplier(string CNPJorCPF)
        {
            SetProvider();

            using (var connection = _provider.CreateConnection())
            {
                var dao = (ISelderixDAO)_provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.DBProvider = _provider;
                return dao.FindSupplier(CNPJorCPF);
            }
        }
        
        /// <summary>
        /// Procura as informações da transportadora pelo seu CNPJ.
        /// </summary>
        /// <param name="CNPJ">CNPJ da transportadora a ser encontrada.</param>
        /// <returns>Objeto preenchido de transportadora caso exista, caso contrário retornará nulo.</returns>
        public CarrierVO FindCarrier(string CNPJ)
        {
            SetProvider();

            using (var connection = _provider.CreateConnection())
            {
                var dao = (ISelderixDAO)_provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.DBProvider = _provider;
                return dao.FindCarrier(CNPJ);
            }
        }

        /// <summary>
        /// Indica se existe um documento no Front-End referente ao job e documentkey informados como parâmetro.
        /// </summary>
        /// <param name="jobId">Identificador do job referente ao documento.</param>
        /// <param name="documentKey">DocumentKey UNIQUE do documento referente ao Front-End.</param>
        /// <returns><code>True</code> caso exista um registro no Front-End, outro caso retornará <code>False</code>.</returns>
        public bool HasFrontEndRegister(long jobId, string documentKey)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.HasFrontEndRegister(jobId, documentKey);
            }
        }

        /// <summary>
        /// Insere ou atualiza no Front-End da Selderix as informações de um documento.
        /// </summary>
        /// <param name="document">Objeto a ser inserido ou alterado nas tabelas do Front-End da Selderix.</param>
        public void InsertOrUpdateFrontEndDocument(SELDERIXFrontEndDocumentVO document)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                // The existence check and the insert or update share one transaction, so both see
                // the same state of the table.
                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                // Jobid plus DocumentKey decide between update and insert; if either DAO call
                // throws, the commit below is skipped.
                if (dao.HasFrontEndRegister(document.JobId, document.DocumentKey))
                    dao.UpdateFrontEndDocument(document);
                else
                    dao.InsertFrontEndDocument(document);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Builds a front-end record from a processed document. It writes nothing and only logs at
        /// debug level when REG is missing or not an int, or CD is missing, not 1 to 9 characters,
        /// or not an int.
        /// </summary>
        public void InsertOrUpdateFrontEndDocument(ProcessorVO sendProcessor, int cStat)
        {
            XmlManipulation manipulation = new XmlManipulation();

            ILog logger = LogFactory.Instance.GetLogger(LogFactory.SELDERIX);

            SELDERIXFrontEndDocumentVO frontEndDocument = new SELDERIXFrontEndDocumentVO();

            try
            {
                // The bare catch covers both a failing TagSeek and Int32.Parse format or overflow
                // errors, all logged as a missing REG.
                frontEndDocument.Registro = Int32.Parse(manipulation.TagSeek(sendProcessor.AddDataXml, "REG"));
            }
            catch
            {
                logger.DebugFormat("O documento {0} não vai para o front-end pois não foi encontrada a informação necessária: REG", sendProcessor.DocumentKey);

                return;
            }

            try
            {
                var mkt = manipulation.TagSeek(sendProcessor.AddDataXml, "CD");

                // An empty CD is rejected, and so is one of 10 or more characters, which could
                // overflow an int. If TagSeek returns null, Length throws and the catch below logs
                // it as a missing CD.
                if (mkt.Length <= 0 || mkt.Length > 9)
                {
                    logger.DebugFormat("O documento {0} não vai para o front-end pois não foi encontrado um CD que possua entre 1 a 9 dígitos nos dados adicionais", sendProcessor.DocumentKey);

                    return;
                }

                // Still throws on non-digit content such as "12A", which the catch reports as a
                // missing CD.
                frontEndDocument.MKT = Convert.ToInt32(mkt);
            }
            catch
            {
                logger.DebugFormat("O documento {0} não vai para o front-end pois não foi encontrada a informação necessária: CD", sendProcessor.DocumentKey);

                return;
            }

            frontEndDocument.CStat = cStat;
            // The description is resolved once, at write time, from the return code.
            frontEndDocument.Description = MessageFactory.NFe.GetMessage(cStat);
            frontEndDocument.JobId = sendProcessor.TorrelioJob.id;
            frontEndDocument.DocumentKey = sendProcessor.DocumentKey;
            frontEndDocument.EmissionDate = HelperXml.GetEmissionDate(sendProcessor.eXml, true);
            // Both ids start as the same registry process id.
            // RemoveFrontEndDocumentByOriginalProcessId selects by the original one, and the
            // four-argument SetFrontEndDocumentStatus passes its own processId.
            frontEndDocument.OriginalProcessId = sendProcessor.RegistryProcessID;
            frontEndDocument.ProcessId = sendProcessor.RegistryProcessID;

            // Delegates to the overload above, which opens its own connection and transaction.
            InsertOrUpdateFrontEndDocument(frontEndDocument);
        }

        /// <summary>
        /// Deleta um registro da tabela de Front-End da Selderix.
        /// </summary>
        /// <param name="jobId">Ídentificador do job referente ao documento a ser removido do Front-End.</param>
        /// <param name="documentKey">DocumentKey UNIQUE do documento referente ao Front-End a ser removido.</param>
        public void DeleteFrontEndDocument(long jobId, string documentKey)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                dao.DeleteFrontEndDocument(jobId, documentKey);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Atualiza o status de um documento que está na tabela do Front-End da Selderix.
        /// </summary>
        /// <param name="jobId">Ídentificador do job referente ao documento a ser alterado no Front-End.</param>
        /// <param name="documentKey">DocumentKey UNIQUE do documento referente ao Front-End a ser alterado.</param>
        /// <param name="newStatus">Novo objeto referente o status do documento no Front-End.</param>
        public void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                dao.SetFrontEndDocumentStatus(jobId, documentKey, newStatus);

                provider.CommitTransaction(transaction);
            }
        }
        /// <summary>
        /// Same as the three-argument overload, but also hands processId to the DAO in the same
        /// transaction.
        /// </summary>
        public void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus, long processId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                dao.SetFrontEndDocumentStatus(jobId, documentKey, newStatus, processId);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Localiza um ou varios documentos da tabela de Front-End pelo identificador.
        /// </summary>
        /// <param name="ids">Identificadores dos documentos referentes a tabela de Front-End.</param>
        /// <returns>Lista de documentos no caso de ter encontrado ao menos um documento referente ao identificador.</returns>
        public List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(params long[] ids)
        {
            // The ids array is passed as given; with no arguments the DAO receives an empty array.
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindFrontEndDocuments(ids);
            }
        }

        /// <summary>
        /// Procura por todos as notas enviadas e recebidas de acordo com os filtros informados no parâmetro.
        /// </summary>
        /// <param name="filter">Filtros que irão constar na pesquisa.</param>
        /// <returns>Retornará os documentos caso seja encontrado algum que atenda ao filtro, caso contrário retornará uma lista vazia.</returns>
        public List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null)
        {
            // useSecondModelFrontEnd and a null cStatsUserGroup are passed through unchanged, so
            // their meaning is decided by the DAO.
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindFrontEndDocuments(filter, useSecondModelFrontEnd, cStatsUserGroup);
            }
        }

        /// <summary>
        /// Procura por todos as notas enviadas e recebidas de acordo com os filtros informados no parâmetro.
        /// </summary>
        /// <param name="filter">Filtros que irão constar na pesquisa.</param>
        /// <returns>Retornará os documentos no formato de Dictionary onde a chave será a JobId da nota no Core. Caso seja encontrado algum documento que atenda ao filtro,
        /// caso contrário retornará um dicionário vazio.</returns>
        public IDictionary<long, SELDERIXFrontEndDocumentVO> FindFrontEndDocumentsDictionary(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindFrontEndDocumentsDictionary(filter, useSecondModelFrontEnd, cStatsUserGroup);
            }
        }

        /// <summary>
        /// Procura por todos os MKTs distintos na tabela de documentos do Front-End.
        /// </summary>
        /// <returns>Retornará um array referente os MKTs distinctos.</returns>
        public int[] FindMKTDistinc()
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindMKTDistinc();
            }
        }

        public int[] FindMKTDistinc(bool useSecondModelFrontEnd, List<int> cStatsUserGroup)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindMKTDistinc(useSecondModelFrontEnd, cStatsUserGroup);
            }
        }

        /// <summary>
        /// Procura por todos os motivos de retorno distintos na tabela de documentos do Front-End.
        /// </summary>
        /// <returns>Retornará um array referente os motivos de retorno distintos.</returns>
        public int[] FindReasonDistinc()
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindReasonDistinc();
            }
        }

        /// <summary>
        /// Procura por todas motivos de retorno distintos na tabela de documentos do Front-End.
        /// </summary>
        /// <returns>Retornará um array referente os motivos de retorno distintos.</returns>
        public int[] FindReasonDistinc(SELDERIXFrontEndStatusVO status)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                connection.Open();

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindReasonDistinc(status);
            }
        }

        /// <summary>
        /// Insere a correção das notas no Front-End.
        /// </summary>
        /// <param name="correction">Objeto referente a correção.</param>
        public void InsertFrontEndCorrection(SELDERIXFrontEndCorrectionVO correction)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                dao.InsertFrontEndCorrection(correction);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Atualiza os dados de Front-End de um documento.
        /// </summary>
        /// <param name="document">Documento a ser atualizado no Front-End.</param>
        public void UpdateFrontEndDocument(SELDERIXFrontEndDocumentVO document)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                dao.UpdateFrontEndDocument(document);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Procura por todos as correções já efetuadas no documento.
        /// </summary>
        /// <param name="filter">Filtros que irão constar na pesquisa.</param>
        /// <returns>Retornará as correções caso seja encontrado algum que atenda ao filtro, caso contrário retornará uma lista vazia.</returns>
        public List<SELDERIXFrontEndCorrectionVO> FindFrontEndCorrections(SELDERIXFrontEndDocumentFilterVO filter)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);
                return dao.FindFrontEndCorrections(filter);
            }
        }

        /// <summary>
        /// Insere o descarte das notas no Front-End.
        /// </summary>
        /// <param name="discard">Objeto referente ao descarte.</param>
        public void InsertFrontEndDiscard(SELDERIXFrontEndDiscardVO discard)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                // No transaction is opened here; the DAO receives only the connection, as in
                // InsertFrontEndReprocess below.
                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                dao.InsertFrontEndDiscard(discard);
            }
        }

        /// <summary>
        /// Procura por todos os descartes já efetuados no documento.
        /// </summary>
        /// <param name="filter">Filtros que irão constar na pesquisa.</param>
        /// <returns>Retornará os descartes caso seja encontrado algum que atenda ao filtro, caso contrário retornará uma lista vazia.</returns>
        public List<SELDERIXFrontEndDiscardVO> FindFrontEndDiscards(SELDERIXFrontEndDocumentFilterVO filter)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindFrontEndDiscards(filter);
            }
        }

        /// <summary>
        /// Insere o reprocessamento das notas no Front-End.
        /// </summary>
        /// <param name="reprocess">Objeto referente ao reprocesso.</param>
        public void InsertFrontEndReprocess(SELDERIXFrontEndReprocessVO reprocess)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                dao.InsertFrontEndReprocess(reprocess);
            }
        }

        public List<SELDERIXFrontEndReprocessVO> FindFrontEndReprocessed(SELDERIXFrontEndDocumentFilterVO filter)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);

                return dao.FindFrontEndReprocessed(filter);
            }
        }

        /// <summary>
        /// The whole list is removed inside one transaction that is committed only if the DAO call
        /// returns.
        /// </summary>
        public void RemoveFrontEndDocumentByOriginalProcessId(List<long> processIds)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection, transaction);

                dao.RemoveFrontEndDocumentByOriginalProcessId(processIds);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Runs on the SelderixReg provider, like the seller, supplier and carrier lookups.
        /// </summary>
        public bool ProcessToken(string cpfcpnj, string token)
        {
            SetProvider();

            using (var connection = _provider.CreateConnection())
            {
                var dao = (ISelderixDAO)_provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.DBProvider = _provider;
                return dao.ProcessToken(cpfcpnj, token);
            }

        }
        /// <summary>
        /// Faz a busca de todos os rejeicoees possiveis pelo Admin de configurar aonfrontend.
        /// </summary>
        /// <returns>Lista com todos os cstat que podem ser alterados.</returns>
        public List<FixableCstatVO> FindAllFixableCstats()
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);
                return dao.FindAllFixableCstats();
            }
        }

        /// <summary>
        /// Insere a lista de cstats a ser configurados.
        /// </summary>
        /// <param name="cstats">Lista a ser inserida.</param>
        public void InsertFixableCstats(List<int> cstats)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                // Only adds codes to the fixable table; no user group's allowed list is changed
                // here.
                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.InsertFixableCstats(cstats);
            }
        }

        /// <summary>
        /// Remove a lista de cstats que estes nao fiquem mais aptos a alterar.
        /// </summary>
        /// <param name="cstats">Lista a ser removida.</param>
        /// <param name="user">Usuario que esta removendo a lista.</param>
        public void RemoveFixableCstats(List<int> cstats, UserEntityDTO user)
        {
            // Removes the codes first from the allowed list of the user's first group, then from
            // the fixable table.
            var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            // Only the first group returned is edited. If none is returned, group is null and the
            // next lines throw before anything is removed.
            UserGroupVO group = userService.FindUserGroups(user.GroupIdList).FirstOrDefault();
            List<int> currentCstats = new List<int>();
            // The config holds the codes as strings; a non-numeric entry makes Convert.ToInt32
            // throw FormatException.
            currentCstats.AddRange(group.Config.Fields.AllowedFrontEndCstats.FixableCstat.Select(x => Convert.ToInt32(x)));
            // The group is rewritten only when at least one code to remove is in its list. A group
            // with 204 and 539, asked to remove 539 and 999, keeps 204.
            if (currentCstats.Intersect(cstats).ToList().Count > 0)
            {
                // Except has set semantics, so duplicates in the current list also collapse: 204,
                // 204, 539 minus 539 gives 204.
                currentCstats = currentCstats.Except(cstats).ToList();
                group.Config.Fields.AllowedFrontEndCstats.FixableCstat.Clear();
                group.Config.Fields.AllowedFrontEndCstats.FixableCstat.AddRange(currentCstats.Select(x => x.ToString()));
                // The group is reloaded through FindUser and cast to UserGroupVO, which throws if
                // the component is not a group. Its users are loaded before the edited Config is
                // assigned and saved.
                var component = userService.FindUser(group.ID);
                userService.LoadGroupUsers((UserGroupVO)component);
                component.Config = group.Config;
                userService.UpdateUser(component);
            }
            // The group update has already been saved at this point, so a failure in the table
            // removal below leaves the group's list changed but the codes still in the table.
            var provider = DatabaseContext.Instance.Provider;

            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                var dao = (ISelderixDAO)provider.GetDAO(DAOConst.SelderixDAO, connection);
                dao.RemoveFixableCstats(cstats);
            }
        }
    }
}
