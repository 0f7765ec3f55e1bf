/*
 * Inserts a department into SQL Server and reads back the new identity in the same batch,
 * returning it and storing it on the passed object.
 */
using System;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Department;
using JalvaTec.Core.DAL;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
  public class SQLDepartmentDAOImpl : AbstractDepartmentDAOImpl
  {
    /// <summary>
    /// Adiciona um novo Departamento
    /// </summary>
    public override int AddDepartment(DepartmentVO objDepartment)
    {
      // The trailing SELECT SCOPE_IDENTITY in the same batch returns the identity created by this
      // insert, not one created by a trigger, as a bigint scalar.
      string sql = string.Format($"INSERT INTO TBDEPARTMENT (DEPARTAMENTNAME, TYPE) VALUES ({dbProvider.DBParameterPrefix()}NAME, {dbProvider.DBParameterPrefix()}TYPE) SELECT CONVERT(bigint,SCOPE_IDENTITY())");

      DataBaseParameters pars = new DataBaseParameters(DatabaseContext.Instance.Provider);
      pars.Add("NAME", objDepartment.Nome);
      // TYPE stores whatever GetHashCode returns for TypeSetor.
      pars.Add("TYPE", objDepartment.TypeSetor.GetHashCode());

      // The bigint identity is narrowed with Convert.ToInt32, which throws OverflowException for
      // values above int.MaxValue.
      objDepartment.Id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, pars));
      return objDepartment.Id;
    }
  }
}
