/*
 * Serves as the business layer for format-field definitions, with each method taking the current
 * database provider, creating a connection and handing the work to the format-fields DAO that the
 * provider resolves. Reads run on the connection alone. Insert, remove and update first open the
 * connection, then run inside a transaction that is committed once the DAO call returns. An update
 * also refreshes the output-document cache after the commit. CheckFormatFields is a separate
 * validation step: Insert and Update do not call it themselves.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO;
using System.Collections.Generic;
using JalvaTec.Core.Service;


namespace JalvaTec.eForms.Services.Business.FormatFields
{
	public class FormatFieldsServiceImpl : IFormatFieldsService, IBusinessService
	{

        /// <summary>
        /// Passes the DAO only the connection, with no OpenConnection call or transaction here, and
        /// returns the DAO's list unchanged.
        /// </summary>
        public List<JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields> FindAllFormatFields()
        {
            IProvider currentProvider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection con = currentProvider.CreateConnection())
            {
                IFormatFieldsDAO dao = (IFormatFieldsDAO)currentProvider.GetDAO(DAOConst.FormatFieldsDAO, con);
                return dao.FindAllFormatFields();
            }
        }

        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields FindFormatFieldsById(long id)
        {
            IProvider currentProvider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection con = currentProvider.CreateConnection())
            {
                IFormatFieldsDAO dao = (IFormatFieldsDAO)currentProvider.GetDAO(DAOConst.FormatFieldsDAO, con);
                return dao.FindFormatFieldsById(id);
            }
        }

        public void InsertFormatFields(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields ffc)
        {
            IProvider currentProvider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection con = currentProvider.CreateConnection())
            {
                currentProvider.OpenConnection(con);
                // CommitTransaction is reached only when the DAO call returns normally; an
                // exception skips it, and the using block then disposes the connection.
                System.Data.IDbTransaction tran = currentProvider.BeginTransaction(con);

                // The DAO is bound to both the connection and the transaction so that its write
                // belongs to the transaction committed below.
                IFormatFieldsDAO dao = (IFormatFieldsDAO)currentProvider.GetDAO(DAOConst.FormatFieldsDAO, con, tran);
                dao.InsertFormatFields(ffc);

                currentProvider.CommitTransaction(tran);
            }
        }

        public void RemoveFormatFields(long id)
        {
            IProvider currentProvider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection con = currentProvider.CreateConnection())
            {
                currentProvider.OpenConnection(con);
                System.Data.IDbTransaction tran = currentProvider.BeginTransaction(con);

                IFormatFieldsDAO dao = (IFormatFieldsDAO)currentProvider.GetDAO(DAOConst.FormatFieldsDAO, con, tran);
                dao.RemoveFormatFields(id);

                currentProvider.CommitTransaction(tran);
            }
        }

        public void UpdateFormatFields(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields ffc)
        {
            IProvider currentProvider = DatabaseContext.Instance.Provider;
            using (System.Data.IDbConnection con = currentProvider.CreateConnection())
            {
                currentProvider.OpenConnection(con);
                System.Data.IDbTransaction tran = currentProvider.BeginTransaction(con);

                IFormatFieldsDAO dao = (IFormatFieldsDAO)currentProvider.GetDAO(DAOConst.FormatFieldsDAO, con, tran);
                dao.UpdateFormatFields(ffc);

                currentProvider.CommitTransaction(tran);
            }

            // Runs after the commit and outside the using block, so the cache is refreshed only
            // once the update has been committed, and not at all if the DAO or the commit throws.
            OutCacheUpdater.UpdateFormatFields(ffc);
        }

        public void CheckFormatFields(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields ffc)
        {
            // Only a null or empty name is rejected. A name made only of spaces passes.
            if (string.IsNullOrEmpty(ffc.Name))
                throw new BusinessException("O nome da definição de formatação de campos deve estar preenchido");
        }
    }
}
