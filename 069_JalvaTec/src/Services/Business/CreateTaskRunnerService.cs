/*
 * Implements ICreateService by pairing the ServiceConst.TaskRunnerService key with a method that
 * builds a new TaskRunnerServiceImpl on every call.
 */
using JalvaTec.Core.Service;

using JalvaTec.eForms.Services.Business.TaskRunner;

namespace JalvaTec.Services.Business
{
    class CreateTaskRunnerService : ICreateService
    {

        public string Key()
        {
            return ServiceConst.TaskRunnerService;
        }

        public IBusinessService Service()
        {
            return new TaskRunnerServiceImpl();
        }
    }
}
