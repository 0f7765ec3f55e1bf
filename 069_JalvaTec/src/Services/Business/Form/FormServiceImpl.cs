/*
 * Form service that stores and reads form records through the job DAO. Every method takes the
 * shared provider from DatabaseContext, creates a connection in a using block, gets an IJobDAO
 * bound to that connection and hands the work to it, so the connection is disposed when the method
 * returns. Only AddForm opens the connection itself and runs inside a transaction that it commits;
 * the other calls pass no transaction. CheckForm only validates a FormVO and touches no database.
 */
using System;
using JalvaTec.Core.Service;
using System.Data;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO;

namespace JalvaTec.Services.Business.Form
{
    internal class FormServiceImpl : IFormService, IBusinessService
    {    
        public int AddForm(FormVO Form)
        {
            int id = 0;

            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);

                // The DAO receives this transaction, so the insert is committed only by the
                // CommitTransaction call below; an exception thrown before that call skips the
                // commit.
                IDbTransaction transaction = provider.BeginTransaction(connection);

                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection, transaction);

                id = dao.AddForm(Form);

                provider.CommitTransaction(transaction);
            }

            return id;
        }

        public System.Collections.Generic.List<FormVO> GetForms()
        {
            var result = new System.Collections.Generic.List<FormVO>();

            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                // Passes InitField.iNumberOpt as the id instead of a real form id, then maps every
                // row of the first table into a new FormVO.
                var ds = dao.GetForm(InitField.iNumberOpt);

                foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                {
                    var form = new FormVO();

                    // Convert.ToInt32 throws on a DBNull id, while Convert.ToString turns a DBNull
                    // name or formdata into an empty string.
                    form.id = Convert.ToInt32(row["id"]);
                    form.name = Convert.ToString(row["name"]);
                    form.FormData = Convert.ToString(row["formdata"]);

                    result.Add(form);
                }
            }
            return result;
        }
            
        public FormVO GetForm(int id)
        {
            var result = new FormVO();

            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                DataSet ds = dao.GetForm(id);

                // Reads only the first row; if the id matches no row, Rows[0] throws instead of
                // the method returning the empty FormVO.
                DataRow row = ds.Tables[0].Rows[0];
                
                result.id = Convert.ToInt32(row["id"]);
                result.name = Convert.ToString(row["name"]);
                result.FormData = Convert.ToString(row["formdata"]);
               
            }

            return result;
        }

        public DataSet GetForms(int id)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                // The DataSet is returned as it is, and the connection is disposed when control
                // leaves the using block.
                return dao.GetForm(id);
            }
        }
        public DataSet GetFormsForDatagrid(int id)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                return dao.GetFormsForDatagrid(id);
            }
        }        

        /// <summary>
        /// Rejects a form whose name or FormData is null or empty with a BusinessException,
        /// checking the name first; AddForm and UpdateForm do not call it here.
        /// </summary>
        public void CheckForm(FormVO form)
        {
            if (string.IsNullOrEmpty(form.name))
            {
                throw new BusinessException("O nome do form deve estar preenchido");
            }

            if (string.IsNullOrEmpty(form.FormData))
            {
                throw new BusinessException("Os dados do formulário devem estar preenchidos");
            }
        }
        
        public void RemoveForm(int formId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                // No transaction is started here, unlike AddForm, so the DAO call stands alone.
                dao.RemoveForm(formId);
            }
        }
        
        public void UpdateForm(FormVO form)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, connection);

                dao.SetForm(form);
            }
        }
                
    }
}
