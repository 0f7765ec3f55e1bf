/*
 * Offers add, update, remove and lookup operations for cold instance records, a yes/no check for
 * whether any are registered, and validation of an instance before it is saved. Every data method
 * takes the provider from the shared DatabaseContext singleton, opens a connection in a using
 * block and delegates to a DAO. Writes run one DAO call inside a transaction that is committed
 * after it returns. Validation checks the fields in order, then calls this class's own work path
 * lookup, so it reads the database through a separate connection. Nothing is kept between calls.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Services.DAO;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.ColdInstance
{
    using Core = JalvaTec.Core;

    public class ColdInstanceServiceImpl : IColdInstanceService, IBusinessService
    {
        /// <summary>
        /// The connection is opened, a transaction is begun and the DAO is bound to both. The
        /// commit is reached only after the single DAO call returns, so an exception skips it, and
        /// the using block disposes the connection.
        /// </summary>
        public void AddColdInstance(ColdInstanceVO instance)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                baseProvider.OpenConnection(connection);
                var transaction = baseProvider.BeginTransaction(connection);
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection, transaction);

                dao.AddColdInstance(instance);
                baseProvider.CommitTransaction(transaction);
            }
        }

        public void UpdateColdInstance(ColdInstanceVO instance)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                baseProvider.OpenConnection(connection);
                var transaction = baseProvider.BeginTransaction(connection);
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection, transaction);

                dao.UpdateColdInstance(instance);
                baseProvider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Deletes by id under the same one-call transaction. Nothing is returned, so a missing id
        /// is handled, or not, by the DAO.
        /// </summary>
        public void RemoveColdInstance(long id)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                baseProvider.OpenConnection(connection);
                var transaction = baseProvider.BeginTransaction(connection);
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection, transaction);

                dao.RemoveColdInstance(id);
                baseProvider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Read methods bind the DAO to the connection alone, with no transaction and no
        /// OpenConnection call here. They return the DAO's result directly.
        /// </summary>
        public List<ColdInstanceVO> FindAllColdInstances()
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.FindAllColdInstances();
            }
        }

        public ColdInstanceVO FindColdInstanceById(long id)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.FindColdInstanceById(id);
            }
        }

        public ColdInstanceVO FindColdInstanceByControlId(long controlId)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.FindColdInstanceByControlId(controlId);
            }
        }

        /// <summary>
        /// Each single-record lookup returns what the DAO returns. Whether no match gives null is
        /// decided there.
        /// </summary>
        public ColdInstanceVO FindColdInstanceByThreadJobId(long threadJobId)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.FindColdInstanceByThreadJobId(threadJobId);
            }
        }

        /// <summary>
        /// CheckColdInstance uses this lookup to detect two instances sharing a working directory.
        /// How the path string is compared is up to the DAO.
        /// </summary>
        public ColdInstanceVO FindColdInstanceByWorkPath(string workPath)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.FindColdInstanceByWorkPath(workPath);
            }
        }

        public ColdInstanceVO FindColdInstanceByServiceName(string serviceName)
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.FindColdInstanceByServiceName(serviceName);
            }
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure: name, working directory,
        /// commit block size, commit time, then the database lookup for a duplicate path. The cheap
        /// field checks therefore fail before any query is made. ConfigXmlObject must not be null,
        /// or reading its properties throws NullReferenceException.
        /// </summary>
        public void CheckColdInstance(ColdInstanceVO instance)
        {
            if (string.IsNullOrEmpty(instance.Name))
                throw new BusinessException("O nome da instância deve estar preenchido");

            // A null or empty WorkPath is rejected here. That also keeps the lookup below from
            // running with an empty path.
            if (string.IsNullOrEmpty(instance.WorkPath))
                throw new BusinessException("O diretório de trabalho deve ser selecionado");

            var blockSize = 0;
            // An empty or null CommitBlock skips the check entirely. Otherwise it must parse as an
            // int from 1 to 1000: "500" passes, while "0", "1001" and "abc" throw. The
            // short-circuit means the range is tested only when TryParse succeeds.
            if (!string.IsNullOrEmpty(instance.ConfigXmlObject.CommitBlock) && (!int.TryParse(instance.ConfigXmlObject.CommitBlock, out blockSize) || blockSize > 1000 || blockSize < 1))
                throw new BusinessException("O bloco de processamento deve ser um inteiro entre 1 e 1000");

            var timeSize = 0;
            // Same pattern as the block size, with a range of 1 to 120. For example, "60" passes,
            // while "150" fails the upper bound and "-5" fails the lower bound. An empty value is
            // accepted without checks.
            if (!string.IsNullOrEmpty(instance.ConfigXmlObject.TimeCommitBlock) && (!int.TryParse(instance.ConfigXmlObject.TimeCommitBlock, out timeSize) || timeSize > 120 || timeSize < 1))
                throw new BusinessException("O tempo do processamento deve ser um inteiro entre 1 e 120");

            var foundColdInstance = FindColdInstanceByWorkPath(instance.WorkPath);
            // A match with the same Id is the instance being updated, so it may keep its own path.
            // A match with a different Id means another record already uses this directory, and
            // the error names that record.
            if (foundColdInstance != null && foundColdInstance.Id != instance.Id)
                throw new BusinessException($"A instância '{foundColdInstance.Name}' já está cadastrada com este diretório de trabalho");
        }

        /// <summary>
        /// Returns the DAO's answer directly. Which instances count as registered is decided there.
        /// </summary>
        public bool HasRegisteredInstances()
        {
            var baseProvider = Core.DAL.DatabaseContext.Instance.Provider;
            using (var connection = (IDbConnection)baseProvider.CreateConnection())
            {
                var dao = (IColdInstanceDAO)baseProvider.GetDAO(DAOConst.ColdInstanceDAO, connection);

                return dao.HasRegisteredInstances();
            }
        }
    }
}
