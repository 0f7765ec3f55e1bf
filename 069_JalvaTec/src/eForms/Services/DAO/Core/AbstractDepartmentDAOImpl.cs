/*
 * Reads and writes department rows in TBDEPARTMENT through the inherited connection, transaction
 * and provider, so each call runs inside whatever transaction the base class currently holds.
 * Insert, update and the name check bind values as named parameters built with the provider's
 * prefix, while delete and lookup by id write the integer straight into the SQL text. Reads map
 * the ID, DEPARTAMENTNAME and TYPE columns onto DepartmentVO, turning TYPE back into
 * TypeSetorEnum. RemoveDepartment does not call CheckDepartmentForDelete itself.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO;
using System.Data;

using JalvaTec.Core;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Department;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractDepartmentDAOImpl : JalvaTec.Services.DAO.AbstractDAOImpl, IDepartmentDAO, IDatabaseDAO
	{
		
		/// <summary>
		/// Inserts the row, then reads the identity for TBDEPARTMENT on the same connection and
		/// transaction, stores it in objDepartment.Id and returns it.
		/// </summary>
		public virtual int AddDepartment(DepartmentVO objDepartment)
		{
            // The provider prefix turns each placeholder into its named-parameter form, e.g. a
            // prefix "@" gives @DEPARTAMENTNAME; the names added below carry no prefix and must
            // match the placeholders.
            string strSQL = string.Format("INSERT INTO TBDEPARTMENT (DEPARTAMENTNAME, TYPE) VALUES ({0}DEPARTAMENTNAME, {0}TYPE)", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DEPARTAMENTNAME", objDepartment.Nome);
            // The enum is stored as its integer value, which the read methods cast back to
            // TypeSetorEnum.
            parameters.Add("TYPE", (int)objDepartment.TypeSetor);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL, parameters, false);
            objDepartment.Id = (int)dbProvider.GetIdentity("TBDEPARTMENT", dbConnection, dbTransaction);

            return objDepartment.Id;
		}

        public void SetDepartment(DepartmentVO objDepartment)
        {
            string strSQL = string.Format("UPDATE TBDEPARTMENT SET DEPARTAMENTNAME = {0}DEPARTAMENTNAME, TYPE = {0}TYPE WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DEPARTAMENTNAME", objDepartment.Nome);
            parameters.Add("TYPE", (int)objDepartment.TypeSetor);
            // ID only selects the row to change; the id itself is never updated.
            parameters.Add("ID", objDepartment.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL, parameters, false);
        }
        
        public void RemoveDepartment(int id)
		{
            // The integer is formatted into the text, e.g. id 7 gives "DELETE FROM TBDEPARTMENT
            // WHERE ID = 7".
            string strSQL = string.Format("DELETE FROM TBDEPARTMENT WHERE ID = {0}", id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL);
		}

        public DepartmentVO GetDepartmentById(int id)
		{
            string strSQL = string.Format("SELECT ID, DEPARTAMENTNAME, TYPE FROM TBDEPARTMENT WHERE ID = {0}", id);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSQL);

            // No matching row yields null rather than an empty object.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                DepartmentVO department = new DepartmentVO();
                // Each row overwrites the same object, so if several rows matched, the last one's
                // values would be returned.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    department.Id = Convert.ToInt32(dr["ID"]);
                    department.Nome = Convert.ToString(dr["DEPARTAMENTNAME"]);
                    department.TypeSetor = (TypeSetorEnum)Convert.ToInt32(dr["TYPE"]);
                }

                return department;
            }
		}

        public List<DepartmentVO> GetAllDepartments()
		{
            string strSQL = "SELECT ID, DEPARTAMENTNAME, TYPE FROM TBDEPARTMENT";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSQL);

            // An empty table returns null, not an empty list, so callers must test for null before
            // iterating.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                List<DepartmentVO> lstDepartment = new List<DepartmentVO>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    DepartmentVO department = new DepartmentVO();
                    department.Id = Convert.ToInt32(dr["ID"]);
                    department.Nome = Convert.ToString(dr["DEPARTAMENTNAME"]);
                    department.TypeSetor = (TypeSetorEnum)Convert.ToInt32(dr["TYPE"]);
                    lstDepartment.Add(department);
                }

                return lstDepartment;
            }
		}

        /// <summary>
        /// Throws BusinessException when one or more TBUSER rows have DEPARTMENTID equal to id;
        /// returns normally when the count is zero.
        /// </summary>
        public void CheckDepartmentForDelete(int id)
        {
            string strSQL = "SELECT COUNT(*) FROM TBUSER WHERE DEPARTMENTID = " + id;
            int returnValue = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSQL));
            if (returnValue > 0)
                throw new BusinessException();
        }


        /// <summary>
        /// Counts rows whose name matches exactly and returns true for a count of one or more.
        /// </summary>
        public bool ExistDepartment(string name)
        {
            string strSQL = string.Format("SELECT COUNT(*) FROM TBDEPARTMENT WHERE DEPARTAMENTNAME = {0}DEPARTAMENTNAME", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DEPARTAMENTNAME", name);
            int returnValue = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSQL, parameters));
            return returnValue > 0;

        }
	}
}
