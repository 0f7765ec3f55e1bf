/*
 * Declares the department contract with int ids, unlike the long ids of most services here: add
 * returns an int, set, remove, a check step, a separate pre-delete check by id, list, get by id,
 * and an existence test by name.
 */
using System.Collections.Generic;

using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Department;

namespace JalvaTec.eForms.Services.Business.Department
{
    public interface IDepartmentService : IBusinessService
    {
        int AddDepartment(DepartmentVO objDepartment);

        void SetDepartment(DepartmentVO objDepartment);

        void RemoveDepartment(int id);

        void CheckDepartment(DepartmentVO objDepartment);

        List<DepartmentVO> GetAllDepartments();

        DepartmentVO GetDepartmentById(int id);

        void CheckDepartmentForDelete(int id);

        bool ExistDepartment(string name);
    }
}
