/*
 * Exposes the MDF-e control table operations. Each method opens a fresh connection from the shared
 * DatabaseContext provider, gets the DAO registered under DAOConst.MDFeControlDAO and passes one
 * call to it. Every method except CreateDatabaseStructure first calls DatabaseStructureExists,
 * which opens a separate connection of its own, so a guarded call opens two connections in turn.
 * When the structure is missing, Add, Update and Remove return without effect and the two finders
 * return an empty list; Add and Update also ignore a null record. Each connection is disposed by
 * its using block whether the call returns or throws.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.MDFeControl;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.MDFeControl
{
    internal class MDFeControlServiceImpl : IMDFeControlService, IBusinessService
    {
        public void Add(MDFeControlVO mdfeControl)
        {
            // The null check comes first, so a null record skips the structure lookup and opens no
            // connection at all.
            if (mdfeControl == null || !DatabaseStructureExists())
                return;

            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);

                IMDFeControlDAO mdfeControlDao =
                    (IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection);

                mdfeControlDao.Add(mdfeControl);
            }
        }

        /// <summary>
        /// Has no existence check, so it can run while the structure is still missing and build
        /// what the other methods check for.
        /// </summary>
        public bool CreateDatabaseStructure()
        {
            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);              
                IMDFeControlDAO mdfeControlDao = (IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection);
                
                return mdfeControlDao.CreateDatabaseStructure();
            }
        }

        /// <summary>
        /// Each guarded method calls this before opening its own connection; the answer comes from
        /// the DAO on a connection used only for this check.
        /// </summary>
        public bool DatabaseStructureExists()
        {
            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);               
                IMDFeControlDAO mdfeControlDao=(IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection);

                return mdfeControlDao.DatabaseStructureExists();
            }
        }

        /// <summary>
        /// Returns an empty list rather than null when the structure is missing.
        /// </summary>
        public List<long> FindListLogDocIdWhoBlocksMdFeSend(MDFeControlVO mdfeControl)
        {
            if (!DatabaseStructureExists())
                return new List<long>();

            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);
              
                IMDFeControlDAO mdfeControlDao =(IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection);

                return mdfeControlDao.FindListLogDocIdWhoBlocksMdFeSend(mdfeControl);
            }
        }

        /// <summary>
        /// Same guard and empty-list result as the finder above.
        /// </summary>
        public List<long> FindListPreviousLogDocIdForPlate(MDFeControlVO mdfeControl)
        {
            if (!DatabaseStructureExists())
                return new List<long>();

            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);

                IMDFeControlDAO mdfeControlDao =
                    (IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection);

                return mdfeControlDao.FindListPreviousLogDocIdForPlate(mdfeControl);
            }
        }

        /// <summary>
        /// Does nothing when the structure is missing; otherwise the id goes to the DAO unchanged.
        /// </summary>
        public void Remove(long id)
        {
            if (!DatabaseStructureExists())
                return;

            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);

                IMDFeControlDAO mdfeControlDao =
                    (IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection);

                mdfeControlDao.Remove(id);
            }
        }

        /// <summary>
        /// Like Add: a null record or a missing structure returns before any write.
        /// </summary>
        public void Update(MDFeControlVO mdfeControl)
        {
            if (mdfeControl == null || !DatabaseStructureExists())
                return;

            IProvider connectionProvider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = connectionProvider.CreateConnection())
            {
                connectionProvider.OpenConnection(connection);
              
                IMDFeControlDAO mdfeControlDao = (IMDFeControlDAO)connectionProvider.GetDAO(DAOConst.MDFeControlDAO, connection)
                    ;

                mdfeControlDao.Update(mdfeControl);
            }
        }
    }
}
