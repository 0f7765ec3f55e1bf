/*
 * Declares department storage on IDatabaseDAO. AddDepartment returns an int, the get and remove
 * calls are keyed by an int id, and there are a void delete check and a bool test by name.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Department;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDepartmentDAO : IDatabaseDAO
    {
        int AddDepartment(DepartmentVO objDepartment);
        void SetDepartment(DepartmentVO objDepartment);
        void RemoveDepartment(int id);
        DepartmentVO GetDepartmentById(int id);
        List<DepartmentVO> GetAllDepartments();
        void CheckDepartmentForDelete(int id);
        Boolean ExistDepartment(string name);
    }
}
