using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.ColdInstance;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Persistence for cold file generator instances. Lookups go by id, control id or server name.
    /// </summary>
    public interface IColdFileGeneratorInstanceDAO : IDatabaseDAO
    {
        void AddColdFileGeneratorInstance(ColdFileGeneratorInstanceVO FileGeneratorInstance);

        void UpdateColdFileGeneratorInstance(ColdFileGeneratorInstanceVO FileGeneratorInstance);

        void RemoveColdFileGeneratorInstance(long id);

        /// <summary>
        /// Retrieve all objects
        /// </summary>
        /// <returns>List of instance objects</returns>
        List<ColdFileGeneratorInstanceVO> FindAllColdFileGeneratorInstances();

        /// <summary>
        /// Retrieve all objects by server filter
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <returns>List of instance objects</returns>
        List<ColdFileGeneratorInstanceVO> FindColdFileGeneratorInstancesByServerName(string serverName);


        /// <summary>
        /// Find instance by idGerador
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceById(long id);


        /// <summary>
        /// Find instance by IC_IDE
        /// </summary>
        /// <returns>Instance object found</returns>
        ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceByControlId(long controlId);


        /// <summary>
        /// Returns server identifications as strings rather than instance objects. onlyRegistered
        /// is the only filter.
        /// </summary>
        List<string> FindAllColdServerIdentifications(bool onlyRegistered);
    }
}
