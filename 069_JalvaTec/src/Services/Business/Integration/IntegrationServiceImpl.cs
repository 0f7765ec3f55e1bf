/*
 * Validates and stores integration settings through a DAO taken from the shared database provider.
 * Each data method opens its own connection, gets the integration DAO bound to it and disposes the
 * connection when its using block ends, so no connection outlives a single call. CheckIntegration
 * applies per-type field rules. For database-based integrations it also compares the base
 * repository path with every stored integration of the same type, through LoadAllFilePaths and
 * IsDuplicateFilePath, which share the _filePathDict field. UpdateIntegration writes to the
 * database before it refreshes the outbound and entry caches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Services.DAO;
using JalvaTec.Util;

namespace JalvaTec.Services.Business.Integration
{
    /// <summary>
    /// Keeps no state across calls except _filePathDict, which is rebuilt on every duplicate check.
    /// </summary>
    public class IntegrationServiceImpl : IIntegrationService, IBusinessService
    {

        #region Variable
        /// <summary>
        /// Integration Id to FilePath. It is refilled from the database on every duplicate check,
        /// so integrations saved or changed since the last check are seen.
        /// </summary>
        private Dictionary<long, string> _filePathDict;
        #endregion

        /// <summary>
        /// Returns whatever long the DAO's insert returns. The connection is disposed as soon as
        /// that value comes back.
        /// </summary>
        public long InsertIntegration(AbstractIntegrationVO integration)
        {

            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                // The DAO is looked up by its DAOConst key and cast, and it is tied to this
                // connection. It must not be kept after the using block, because the connection is
                // gone by then.
                IIntegrationDAO integrationDao = (IIntegrationDAO)prov.GetDAO(DAOConst.IntegrationDAO, con);
                return integrationDao.InsertIntegration(integration);
            }
        }

        /// <summary>
        /// Loads every integration of every type. GetIntegrations(IntegrationType) below filters by
        /// type in the DAO instead.
        /// </summary>
        public List<AbstractIntegrationVO> GetIntegrations()
        {
            // Whatever the DAO returns is passed on as is, including null or an empty list.
            List<AbstractIntegrationVO> list = null;
            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                IIntegrationDAO _integrationDao = (IIntegrationDAO)(prov.GetDAO(DAOConst.IntegrationDAO, con));
                list = _integrationDao.GetIntegrations();
            }
            return list;
        }

        /// <summary>
        /// The parameter name and the method name differ, but the value is passed to the DAO
        /// unchanged. Any not-found result is whatever the DAO returns.
        /// </summary>
        public AbstractIntegrationVO GetIntegrationByTorrelioEntryJobId(long entryAccountId)
        {
            AbstractIntegrationVO integration;
            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                IIntegrationDAO integrationDAO = (IIntegrationDAO)prov.GetDAO(DAOConst.IntegrationDAO, con);
                integration = integrationDAO.GetIntegrationByTorrelioEntryJobId(entryAccountId);
            }
            return integration;
        }

        /// <summary>
        /// Single lookup by id. The result comes straight from the DAO and is returned after the
        /// connection is disposed.
        /// </summary>
        public AbstractIntegrationVO GetIntegration(long id)
        {
            AbstractIntegrationVO integration;
            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                IIntegrationDAO integrationDAO = (IIntegrationDAO)prov.GetDAO(DAOConst.IntegrationDAO, con);
                integration = integrationDAO.GetIntegration(id);
            }
            return integration;
        }

        /// <summary>
        /// LoadAllFilePaths uses this overload, so every duplicate-path check costs one connection
        /// and one query.
        /// </summary>
        public List<AbstractIntegrationVO> GetIntegrations(IntegrationType type)
        {
            List<AbstractIntegrationVO> list = null;
            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                IIntegrationDAO integrationDAO = (IIntegrationDAO)prov.GetDAO(DAOConst.IntegrationDAO, con);
                list = integrationDAO.GetIntegrations(type);
            }
            return list;
        }


        /// <summary>
        /// Deletes through the DAO and does not refresh either cache, unlike UpdateIntegration.
        /// </summary>
        public void RemoveIntegration(AbstractIntegrationVO integration)
        {
            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                var integrationDAO = (IIntegrationDAO)prov.GetDAO(DAOConst.IntegrationDAO, con);

                // Every exception from the DAO is caught here, whatever its cause.
                try
                {
                    integrationDAO.RemoveIntegration(integration);
                }
                catch (Exception)
                {
                    // Callers always get this one CoreException with a fixed message about a
                    // reference to an entry account, whatever the real failure was.
                    throw new CoreException("Não foi possível excluir a integração, ela faz referência a uma conta de entrada.");
                }
            }
        }

        /// <summary>
        /// The steps run in order: database first, then the outbound cache, then the entry cache.
        /// </summary>
        public void UpdateIntegration(AbstractIntegrationVO integration)
        {
            IProvider prov = DatabaseContext.Instance.Provider;
            using (IDbConnection con = prov.CreateConnection())
            {
                IIntegrationDAO integrationDAO = (IIntegrationDAO)prov.GetDAO(DAOConst.IntegrationDAO, con);
                integrationDAO.UpdateIntegration(integration);
            }

            // Reached only if the DAO update did not throw, so the caches are never refreshed with
            // a change that was not saved. The connection is already disposed at this point.
            OutCacheUpdater.UpdateIntegration(integration);
            EntryCacheUpdater.UpdateIntegration(integration);
        }

        /// <summary>
        /// Throws a BusinessException for the first rule that fails and returns normally when all
        /// pass. Integrations that are neither DefaultIntegrationVO nor DatabaseIntegrationVO match
        /// no branch and pass without any check.
        /// </summary>
        public void CheckIntegration(AbstractIntegrationVO integration)
        {
            // Default integrations are not checked for duplicate repository paths. Only the
            // database branch below does that.
            if (integration is DefaultIntegrationVO)
            {
                DefaultIntegrationVO default_ = (DefaultIntegrationVO)integration;

                // Trim is called on Name, so Name must not be null here. A name of only spaces,
                // such as "   ", trims to empty and is rejected.
                if (string.IsNullOrEmpty(default_.Name.Trim()))
                    throw new BusinessException("O campo nome deve estar preenchido");

                // Only null or empty fails here. Unlike Name, the path is not trimmed, so a path
                // of only spaces passes.
                if (string.IsNullOrEmpty(default_.FilePath))
                    throw new BusinessException("O campo Repositório padrão deve estar preenchido");

                if (string.IsNullOrEmpty(default_.FileType))
                    throw new BusinessException("O campo tipo do arquivo deve estar preenchido");

                // Each optional file-name pattern is left alone when empty. When it is set, it
                // must contain at least one listed placeholder, matched case-sensitively. For
                // example, "ret_{nota}.xml" passes, while "retorno.xml" or "ret_{Nota}.xml"
                // throws.
                if (string.IsNullOrEmpty(default_.PatternFileNameEnv) == false &&
                    (default_.PatternFileNameEnv.Contains("{chave}") == false &&
                     default_.PatternFileNameEnv.Contains("{data}") == false &&
                     default_.PatternFileNameEnv.Contains("{hora}") == false &&
                     default_.PatternFileNameEnv.Contains("{nota}") == false &&
                     default_.PatternFileNameEnv.Contains("{serie}") == false &&
                     default_.PatternFileNameEnv.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do envio está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                // Same rule as the send pattern above, with its own message. The patterns are
                // checked in the order written, so only the first bad one is reported.
                if (string.IsNullOrEmpty(default_.PatternFileNameCanc) == false &&
                    (default_.PatternFileNameCanc.Contains("{chave}") == false &&
                     default_.PatternFileNameCanc.Contains("{data}") == false &&
                     default_.PatternFileNameCanc.Contains("{hora}") == false &&
                     default_.PatternFileNameCanc.Contains("{nota}") == false &&
                     default_.PatternFileNameCanc.Contains("{serie}") == false &&
                     default_.PatternFileNameCanc.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do cancelamento está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                if (string.IsNullOrEmpty(default_.PatternFileNameInut) == false &&
                    (default_.PatternFileNameInut.Contains("{chave}") == false &&
                     default_.PatternFileNameInut.Contains("{data}") == false &&
                     default_.PatternFileNameInut.Contains("{hora}") == false &&
                     default_.PatternFileNameInut.Contains("{nota}") == false &&
                     default_.PatternFileNameInut.Contains("{serie}") == false &&
                     default_.PatternFileNameInut.Contains("{controle}") == false))
                    throw new BusinessException("O retorno da inutilização está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                if (string.IsNullOrEmpty(default_.PatternFileNamePrint) == false &&
                    (default_.PatternFileNamePrint.Contains("{chave}") == false &&
                     default_.PatternFileNamePrint.Contains("{data}") == false &&
                     default_.PatternFileNamePrint.Contains("{hora}") == false &&
                     default_.PatternFileNamePrint.Contains("{nota}") == false &&
                     default_.PatternFileNamePrint.Contains("{serie}") == false &&
                     default_.PatternFileNamePrint.Contains("{controle}") == false))
                    throw new BusinessException("O retorno da impressão está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                // DPEC and EPEC are checked separately. Each has its own field and its own
                // message, but they use the same placeholder set.
                if (string.IsNullOrEmpty(default_.PatternFileNameDPEC) == false &&
                    (default_.PatternFileNameDPEC.Contains("{chave}") == false &&
                     default_.PatternFileNameDPEC.Contains("{data}") == false &&
                     default_.PatternFileNameDPEC.Contains("{hora}") == false &&
                     default_.PatternFileNameDPEC.Contains("{nota}") == false &&
                     default_.PatternFileNameDPEC.Contains("{serie}") == false &&
                     default_.PatternFileNameDPEC.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do DPEC está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                if (string.IsNullOrEmpty(default_.PatternFileNameEPEC) == false &&
                    (default_.PatternFileNameEPEC.Contains("{chave}") == false &&
                     default_.PatternFileNameEPEC.Contains("{data}") == false &&
                     default_.PatternFileNameEPEC.Contains("{hora}") == false &&
                     default_.PatternFileNameEPEC.Contains("{nota}") == false &&
                     default_.PatternFileNameEPEC.Contains("{serie}") == false &&
                     default_.PatternFileNameEPEC.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do EPEC está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                if (string.IsNullOrEmpty(default_.PatternFileNameRelated) == false &&
                    (default_.PatternFileNameRelated.Contains("{chave}") == false &&
                     default_.PatternFileNameRelated.Contains("{data}") == false &&
                     default_.PatternFileNameRelated.Contains("{hora}") == false &&
                     default_.PatternFileNameRelated.Contains("{nota}") == false &&
                     default_.PatternFileNameRelated.Contains("{serie}") == false &&
                     default_.PatternFileNameRelated.Contains("{controle}") == false))
                    throw new BusinessException("O retorno de relacionamento está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                if (string.IsNullOrEmpty(default_.PatternFileNameError) == false &&
                    (default_.PatternFileNameError.Contains("{chave}") == false &&
                     default_.PatternFileNameError.Contains("{data}") == false &&
                     default_.PatternFileNameError.Contains("{hora}") == false &&
                     default_.PatternFileNameError.Contains("{nota}") == false &&
                     default_.PatternFileNameError.Contains("{serie}") == false &&
                     default_.PatternFileNameError.Contains("{controle}") == false))
                    throw new BusinessException("O retorno de erros está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                // The event pattern also accepts {tpEvento}. A pattern holding only "{tpEvento}"
                // passes here, although it would fail every other pattern check.
                if (string.IsNullOrEmpty(default_.PatternFileNameEvent) == false &&
                    (default_.PatternFileNameEvent.Contains("{chave}") == false &&
                     default_.PatternFileNameEvent.Contains("{data}") == false &&
                     default_.PatternFileNameEvent.Contains("{tpEvento}") == false &&
                     default_.PatternFileNameEvent.Contains("{hora}") == false &&
                     default_.PatternFileNameEvent.Contains("{nota}") == false &&
                     default_.PatternFileNameEvent.Contains("{serie}") == false &&
                     default_.PatternFileNameEvent.Contains("{controle}") == false))
                    throw new BusinessException("O retorno de evento está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{tpEvento},{data},{hora}");

                // Same extended set as the event pattern, {tpEvento} included.
                if (string.IsNullOrEmpty(default_.PatternFileNameProcEvent) == false &&
                    (default_.PatternFileNameProcEvent.Contains("{chave}") == false &&
                     default_.PatternFileNameProcEvent.Contains("{data}") == false &&
                     default_.PatternFileNameProcEvent.Contains("{tpEvento}") == false &&
                     default_.PatternFileNameProcEvent.Contains("{hora}") == false &&
                     default_.PatternFileNameProcEvent.Contains("{nota}") == false &&
                     default_.PatternFileNameProcEvent.Contains("{serie}") == false &&
                     default_.PatternFileNameProcEvent.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do procEvento está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{tpEvento},{data},{hora}");

                if (string.IsNullOrEmpty(default_.PatternFileNameADe) == false &&
                    (default_.PatternFileNameADe.Contains("{chave}") == false &&
                     default_.PatternFileNameADe.Contains("{data}") == false &&
                     default_.PatternFileNameADe.Contains("{hora}") == false &&
                     default_.PatternFileNameADe.Contains("{nota}") == false &&
                     default_.PatternFileNameADe.Contains("{serie}") == false &&
                     default_.PatternFileNameADe.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do AD-e está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                // Its message differs in wording from the others, but the placeholder set is the
                // standard six.
                if (string.IsNullOrEmpty(default_.PatternFileNameCanc2) == false &&
                    (default_.PatternFileNameCanc2.Contains("{chave}") == false &&
                     default_.PatternFileNameCanc2.Contains("{data}") == false &&
                     default_.PatternFileNameCanc2.Contains("{hora}") == false &&
                     default_.PatternFileNameCanc2.Contains("{nota}") == false &&
                     default_.PatternFileNameCanc2.Contains("{serie}") == false &&
                     default_.PatternFileNameCanc2.Contains("{controle}") == false))
                    throw new BusinessException("O cancelamento reduzido está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                // This pattern accepts only {data}, {hora} or {controle}. A pattern holding only
                // "{chave}" or "{nota}" throws here, even though it would pass the checks above.
                if (string.IsNullOrEmpty(default_.PatternFileNameDestConsult) == false &&
                    (default_.PatternFileNameDestConsult.Contains("{data}") == false &&
                     default_.PatternFileNameDestConsult.Contains("{hora}") == false &&
                     default_.PatternFileNameDestConsult.Contains("{controle}") == false))
                    throw new BusinessException("O retorno de consultas de doc. destinados está inválido, verifique se tem ao menos uma das constantes {data},{hora},{controle}");

                if (string.IsNullOrEmpty(default_.PatternFileNameAuditorNFe) == false &&
                    (default_.PatternFileNameAuditorNFe.Contains("{chave}") == false &&
                     default_.PatternFileNameAuditorNFe.Contains("{data}") == false &&
                     default_.PatternFileNameAuditorNFe.Contains("{hora}") == false &&
                     default_.PatternFileNameAuditorNFe.Contains("{nota}") == false &&
                     default_.PatternFileNameAuditorNFe.Contains("{serie}") == false &&
                     default_.PatternFileNameAuditorNFe.Contains("{controle}") == false))
                    throw new BusinessException("O retorno do auditor NF-e está inválido, verifique se tem ao menos uma das constantes {chave},{nota},{serie},{controle},{data},{hora}");

                // Same reduced three-placeholder set as the destined-documents pattern.
                if (string.IsNullOrEmpty(default_.PatternFileNameDFe) == false &&
                    (default_.PatternFileNameDFe.Contains("{data}") == false &&
                     default_.PatternFileNameDFe.Contains("{hora}") == false &&
                     default_.PatternFileNameDFe.Contains("{controle}") == false))
                    throw new BusinessException("O retorno da distribuição DF-e está inválido, verifique se tem ao menos uma das constantes {data},{hora},{controle}");

                // The last pattern check. It also uses the reduced set of {data}, {hora} and
                // {controle}.
                if (string.IsNullOrEmpty(default_.PatternFileNameConsNaoEnc) == false &&
                    (default_.PatternFileNameConsNaoEnc.Contains("{data}") == false &&
                     default_.PatternFileNameConsNaoEnc.Contains("{hora}") == false &&
                     default_.PatternFileNameConsNaoEnc.Contains("{controle}") == false))
                    throw new BusinessException("O retorno de consultas de doc. não encerrados está inválido, verifique se tem ao menos uma das constantes {data},{hora},{controle}");
            }
            else if (integration is DatabaseIntegrationVO)
            {
                // The cast is safe because of the is test above. The checks below stop at the
                // first failure.
                DatabaseIntegrationVO database = (DatabaseIntegrationVO)integration;

                // As in the default branch, Name must not be null because Trim is called on it,
                // and whitespace-only names fail.
                if (string.IsNullOrEmpty(database.Name.Trim()))
                    throw new BusinessException("O campo nome deve estar preenchido");

                // The path has to be present before IsDuplicateFilePath runs.
                if (string.IsNullOrEmpty(database.FilePath))
                    throw new BusinessException("O campo Repositório base deve estar preenchido");

                // Each call loads every integration of this type from the database. It only runs
                // after the name and path checks, and before the provider and table checks.
                if (IsDuplicateFilePath(database))
                    throw new BusinessException("Repositório base utilizado por outra integração baseada em banco de dados.");

                // Rejects the enum's zero value, which a provider field holds when it was never
                // assigned.
                if (database.DataBaseProvider == (DBProviders)0)
                    throw new BusinessException("O Sistema Gerenciador de Banco de Dados (SGBD) deve ser selecionado");

                // Only null or empty strings fail. The connection string's content is not checked
                // here.
                if (string.IsNullOrEmpty(database.ConnectionString))
                    throw new BusinessException("Conexão com o banco de dados deve estar preenchido");

                if (string.IsNullOrEmpty(database.TableName))
                    throw new BusinessException("Nome da tabela deve estar preenchido");

                // Throws when uUtil.validateBDorTable returns true for the table name. The
                // emptiness check above runs first, so the helper never sees an empty name.
                if (uUtil.validateBDorTable(database.TableName))
                    throw new BusinessException("O nome da tabela está inválido. O nome deve iniciar com letras e pode conter números e os seguintes símbolos: \"_\", \".\"");

                // Checked last, so a missing file type is reported only after every other database
                // rule has passed.
                if (string.IsNullOrEmpty(database.TypeFile))
                    throw new BusinessException("O campo tipo do arquivo deve estar preenchido");
            }
        }

        /// <summary>
        /// Replaces _filePathDict with a new map of Id to FilePath for the given type. Anything
        /// from a previous call is dropped.
        /// </summary>
        private void LoadAllFilePaths(IntegrationType type)
        {
            // A fresh query each time, so integrations saved since the last check are included.
            var integrations = GetIntegrations(type);
            _filePathDict = new Dictionary<long, string>();

            foreach (var integration in integrations)
            {
                // Only Default and Database are mapped. For any other type the loop adds nothing
                // and the map stays empty, so no duplicate is ever found.
                if (type == IntegrationType.Default)
                {
                    // The cast assumes the DAO returns only DefaultIntegrationVO objects for this
                    // type. Any other class would throw InvalidCastException.
                    var defaultIntegration = (DefaultIntegrationVO)integration;
                    // Add throws ArgumentException if two returned integrations share an Id.
                    _filePathDict.Add(defaultIntegration.Id, defaultIntegration.FilePath);
                }
                else if (type == IntegrationType.Database)
                {
                    // The same assumption holds for Database: each returned item must be a
                    // DatabaseIntegrationVO.
                    var databaseIntegration = (DatabaseIntegrationVO)integration;
                    _filePathDict.Add(databaseIntegration.Id, databaseIntegration.FilePath);
                }
            }
        }

        /// <summary>
        /// True when another integration, one with a different Id, has exactly the same FilePath.
        /// Excluding the own Id lets an existing integration be saved again unchanged. The map is
        /// reloaded for the type of the checked integration on each call. The comparison is
        /// ordinal and case-sensitive, so "C:\Repo" and "c:\repo" do not match.
        /// </summary>
        private bool IsDuplicateFilePath(AbstractIntegrationVO integration)
        {
            // Must run before the loop below, because that loop reads the map this call builds.
            // The map is built for the type of the integration being checked.
            LoadAllFilePaths(integration.Type);

            // Read through getFilePath, which gives the empty string for types it does not handle.
            // CheckIntegration has already rejected an empty path for Database.
            var filePath = getFilePath(integration);

            // Scans every entry and returns at the first match, so the result does not depend on
            // the map's order.
            foreach (var dictionary in _filePathDict)
            {
                // For example, checking Id 5 with path "D:\in" against {5:"D:\in", 7:"D:\out"}
                // gives false, because only its own entry matches. Against {7:"D:\in"} it gives
                // true.
                if (dictionary.Value.Equals(filePath) && dictionary.Key != integration.Id)
                    return true;
            }

            // Also reached when the map is empty, for example when no integration of this type is
            // stored yet.
            return false;
        }

        /// <summary>
        /// Chooses the cast from the Type property, not from the runtime class. If Type does not
        /// match the actual object, the cast throws InvalidCastException.
        /// </summary>
        private string getFilePath(AbstractIntegrationVO integration)
        {
            switch (integration.Type)
            {
                case IntegrationType.Default:
                    var defaultIntegration = (DefaultIntegrationVO)integration;
                    return defaultIntegration.FilePath;

                case IntegrationType.Database:
                    var databaseIntegration = (DatabaseIntegrationVO)integration;
                    return databaseIntegration.FilePath;
            }

            // Reached for any IntegrationType other than Default or Database.
            return string.Empty;
        }

    }
}
