/*
 * Stores, finds and validates contingency series through the contingency-series DAO taken from the
 * shared DatabaseContext provider. Every method opens and disposes its own connection. Add,
 * Update, Remove and GetCurrentNumber run the DAO in a transaction and commit it, while the
 * existence checks and finds fetch the DAO without one. GetCurrentNumber is the only call with an
 * explicit isolation level. CheckContingencySerie validates the VO alone and touches no database;
 * the save methods do not call it.
 */
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using System.Collections.Generic;
using System.Data;
using TORRELIO.Space.Base.Domain.TiposDados;

namespace JalvaTec.eForms.Services.Business.ContingencySeries
{
    public class ContingencySeriesServiceImpl : IContingencySeriesService
    {
        public void AddContingencySerie(ContingencySerieVO serie)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                // Commit is reached only if the DAO call returns. An exception skips it, and the
                // using block disposes the connection.
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection, transaction);
                dao.AddContingencySerie(serie);
                provider.CommitTransaction(transaction);
            }
        }

        public void UpdateContingencySerie(ContingencySerieVO serie)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection, transaction);
                // An update commits in the same way as Add, with the same transaction handling.
                dao.UpdateContingencySerie(serie);
                provider.CommitTransaction(transaction);
            }
        }

        public void RemoveContingencySerie(long id)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection, transaction);
                dao.RemoveContingencySerie(id);
                provider.CommitTransaction(transaction);
            }
        }

        public List<ContingencySerieVO> FindAllContingencySeries()
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection);
                return dao.FindAllContingencySeries();
            }
        }

        public ContingencySerieVO FindContingencySerieById(long id)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection);
                return dao.FindContingencySerieById(id);
            }
        }

        /// <param name="contingencySerie">Série</param>
        /// <param name="kind">Tipo</param>
        public bool ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesType kind, bool active)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection);
                // This overload matches on the contingency serie number. The other overload
                // matches on the original serie plus a list of emission types, and takes its
                // parameters in a different order.
                return dao.ExistsContingencySerie(cnpj, contingencySerie, kind, active);
            }
        }

        /// <param name="kind">Tipo</param>
        public bool ExistsContingencySerie(string cnpj, ContingencySeriesType kind, short originalSerie, bool active, List<ContingencySeriesEmissionType> emissionTypes)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection);
                // Every filter, including the emissionTypes list, is interpreted by the DAO.
                return dao.ExistsContingencySerie(cnpj, kind, originalSerie, active, emissionTypes);
            }
        }


        /// <summary>
        /// Carrega apenas as series das automações de emissão e distribuição
        /// </summary>
        public bool ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, int jobContingType, ContingencySeriesType contingencyType)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection);
                // jobContingType is passed to the DAO unchanged as an int.
                return dao.ExistsContingencySerieForTwoAutomations(cnpj, originalSerie, jobContingType, contingencyType);
            }
        }

        /// <param name="originalSerie">Série Original</param>
        public ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionType tpEmis, ContingencySeriesType kind, short originalSerie)
        {
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection);
                return dao.FindContingencySerie(cnpj, tpEmis, kind, originalSerie);
            }
        }

        public long GetCurrentNumber(ContingencySerieVO serie, long automateID)
        {
            // The -1 start value is never returned. On success it is replaced by the DAO result,
            // and any exception propagates out of the method.
            long currentNumber = -1;
            JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                // ReadCommitted is requested explicitly. The DAO reads the number for the given
                // automateID inside this transaction, which is committed before the value is
                // returned.
                IDbTransaction transaction = provider.BeginTransaction(connection, IsolationLevel.ReadCommitted);
                IContingencySeriesDAO dao = (IContingencySeriesDAO)provider.GetDAO(JalvaTec.Services.DAO.DAOConst.ContingencySeriesDAO, connection, transaction);
                currentNumber = dao.GetCurrentNumber(serie, automateID);
                provider.CommitTransaction(transaction);
            }
            return currentNumber;
        }

        public void CheckContingencySerie(ContingencySerieVO serie)
        {
            // Checks run in order, and the first failure throws. Length must be exactly 14, so a
            // masked CNPJ with dots, slash and dash (18 characters) fails here, before the
            // validity test.
            if (string.IsNullOrEmpty(serie.Cnpj) || serie.Cnpj.Length != 14)
            {
                throw new BusinessException("O CNPJ deve conter 14 caracteres");
            }

            // Only strings that already have exactly 14 characters reach Cnpj.ValidarStringCnpj.
            if (!Cnpj.ValidarStringCnpj(serie.Cnpj))
            {
                throw new BusinessException("O CNPJ informado é inválido");
            }

            // Example: OriginalSerie 1 with ContingencySerie 1 fails here. OriginalSerie 1 with
            // ContingencySerie 0 passes this rule and fails the next one.
            if (serie.OriginalSerie == serie.ContingencySerie)
            {
                throw new BusinessException("A série original deve ser diferente da série de contingência");
            }

            // ContingencySerie is a short, so values from 1 to 32767 pass; zero and negatives
            // throw.
            if (serie.ContingencySerie < 1)
            {
                throw new BusinessException("A série de contingência deve ser maior que zero");
            }

        }
    }
}
