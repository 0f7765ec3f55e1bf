/*
 * Handles storing and retrieving clearable-field definitions. Every call gets its own connection
 * from the shared DatabaseContext provider and passes the work to the ClearableField DAO. Reads
 * hand the DAO an unopened connection and use no transaction. Writes open the connection, start a
 * transaction, bind the DAO to it and commit. UpdateClearableFields also refreshes the output
 * cache. CheckClearableFields is a separate check that callers must run themselves, because no
 * write method here calls it.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;
using System.Collections.Generic;
using System.Data;

#nullable disable
namespace JalvaTec.Services.Business.ClearableField;

public class ClearableFieldServiceImpl : IClearableFieldService, IBusinessService
{
    public List<ClearableFields> FindAllClearableFields()
    {
        // The provider creates the connection from a null argument. The using block disposes it on
        // every exit path, including exceptions thrown by the DAO.
        using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection((string) null))
        {
            IClearableFieldDAO daoClearableField = (IClearableFieldDAO) DatabaseContext.Instance.Provider.GetDAO(DAOConst.ClearableFieldDAO, connection);
            return daoClearableField.FindAllClearableFields();
        }
    }

    public ClearableFields FindClearableFieldsById(int id)
    {
        using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection((string) null))
        {
            IClearableFieldDAO daoClearableField = (IClearableFieldDAO) DatabaseContext.Instance.Provider.GetDAO(DAOConst.ClearableFieldDAO, connection);
            return daoClearableField.FindClearableFieldsById(id);
        }
    }

    /// <summary>
    /// If the DAO throws, CommitTransaction is never reached. The exception then leaves the using
    /// block, which disposes the connection.
    /// </summary>
    public void InsertClearableFields(ClearableFields cfc)
    {
        using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection((string) null))
        {
            DatabaseContext.Instance.Provider.OpenConnection(connection);
            IDbTransaction transaction = DatabaseContext.Instance.Provider.BeginTransaction(connection);
            IClearableFieldDAO daoClearableFiel = (IClearableFieldDAO) DatabaseContext.Instance.Provider.GetDAO(DAOConst.ClearableFieldDAO, connection, transaction);
            daoClearableFiel.InsertClearableFields(cfc);
            DatabaseContext.Instance.Provider.CommitTransaction(transaction);
        }
    }

    public void RemoveClearableFields(int id)
    {
        using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection((string) null))
        {
            DatabaseContext.Instance.Provider.OpenConnection(connection);
            IDbTransaction transaction = DatabaseContext.Instance.Provider.BeginTransaction(connection);
            IClearableFieldDAO daoClearableFiel = (IClearableFieldDAO) DatabaseContext.Instance.Provider.GetDAO(DAOConst.ClearableFieldDAO, connection, transaction);
            daoClearableFiel.RemoveClearableFields(id);
            DatabaseContext.Instance.Provider.CommitTransaction(transaction);
        }
    }

    public void UpdateClearableFields(ClearableFields cfc)
    {
        using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection((string) null))
        {
            DatabaseContext.Instance.Provider.OpenConnection(connection);
            IDbTransaction transaction = DatabaseContext.Instance.Provider.BeginTransaction(connection);
            IClearableFieldDAO daoClearableFiel = (IClearableFieldDAO) DatabaseContext.Instance.Provider.GetDAO(DAOConst.ClearableFieldDAO, connection, transaction);
            daoClearableFiel.UpdateClearableFields(cfc);
            DatabaseContext.Instance.Provider.CommitTransaction(transaction);
        }
        // The cache is refreshed only after the commit has returned and the connection has been
        // disposed. If the update or the commit throws, the cache keeps its old entry.
        OutCacheUpdater.UpdateClearableFields(cfc);
    }

    /// <summary>
    /// Throws BusinessException when Name is null or empty. A name made only of spaces passes this
    /// check.
    /// </summary>
    public void CheckClearableFields(ClearableFields cfc)
    {
        if (string.IsNullOrEmpty(cfc.Name))
            throw new BusinessException("O nome da definição de limpeza de campos deve estar preenchido");
    }
}
