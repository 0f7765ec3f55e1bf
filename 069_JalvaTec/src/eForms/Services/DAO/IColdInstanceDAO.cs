using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.ColdInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Persistence for cold instances. Lookups go by id, control id, thread job id, work path or
    /// service name.
    /// </summary>
    public interface IColdInstanceDAO : IDatabaseDAO
    {
        void AddColdInstance(ColdInstanceVO instance);

        void UpdateColdInstance(ColdInstanceVO instance);

        void RemoveColdInstance(long id);

        /// <summary>
        /// Retrieve all objects
        /// </summary>
        /// <returns>List of instance objects</returns>
        List<ColdInstanceVO> FindAllColdInstances();


        /// <summary>
        /// Find instance by idGerador
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdInstanceVO FindColdInstanceById(long id);

        /// <summary>
        /// Find instance by IC_IDE
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdInstanceVO FindColdInstanceByControlId(long controlId);

        /// <summary>
        /// Find instance by ThreadJob
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdInstanceVO FindColdInstanceByThreadJobId(long threadJobId);

        /// <summary>
        /// Find instance by Work Path.
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdInstanceVO FindColdInstanceByWorkPath(string workPath);

        /// <summary>
        /// Find instance by Service Name.
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdInstanceVO FindColdInstanceByServiceName(string serviceName);

        /// <summary>
        /// Returns only a flag, not the instances themselves.
        /// </summary>
        bool HasRegisteredInstances();

    }
}
