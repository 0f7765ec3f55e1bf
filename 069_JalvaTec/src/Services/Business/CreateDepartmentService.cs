/*
 * Implements ICreateService by pairing the ServiceConst.DepartmentService key with a method that
 * builds a new DepartmentServiceImpl on every call.
 */
using JalvaTec.Core.Service;

using JalvaTec.eForms.Services.Business.Department;

namespace JalvaTec.Services.Business
{
    class CreateDepartmentService : ICreateService
    {
        public string Key()
        {
            return ServiceConst.DepartmentService;
        }

        public IBusinessService Service()
        {
            return new DepartmentServiceImpl();
        }
    }
}
