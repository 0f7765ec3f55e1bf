using JalvaTec.Core.DAO;
using System.Data;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Functionality to db Table: Automate
    /// </summary>
    public interface IAutomateDAO : IDatabaseDAO
    {
        /// <summary>
        /// Insert data in a new row
        /// </summary>
        void Insert(long instanceId, long processDataId, bool keepNumericValues,int type, string xJust, bool forceEpec);

        /// <summary>
        /// Rows are removed by their own automate id, not by the instance or process id given to
        /// Insert.
        /// </summary>
        void Delete(long automateId);

        DataSet FindDocumentsToGnerateNew(long connectorInstanceId);
    }
}
