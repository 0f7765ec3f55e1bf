/*
 * Declares the contract for automation records: inserting one for an instance and process-data id,
 * listing documents pending generation for a connector instance as a DataSet, building a new log
 * document and process from an old one, and deleting by automate id.
 */
using System.Data;

using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.eForms.Services.Business.Automate
{
    public interface IAutomateService : IBusinessService
    {
        /// <summary>
        /// The trailing arguments default to type 0, a null xJust and forceEpec off, so callers may
        /// pass only the first three.
        /// </summary>
        void Insert(long instanceId, long processDataId, bool keepNumericValues, int type = 0, string xJust = null, bool forceEpec = false);

        DataSet FindDocumentsToGnerateNew(long connectorInstanceId);

        NewProcessVO CreateNewLogDocumentAndProcess(bool keepSerieAndNDoc, NewProcessVO baseSendProcess, long automateId, TorrelioJobVO job, LogDocumentVO oldLogDocument, string newDocNumber, string newSerie, short type, string xJust, bool forceEpec);

        void Delete(long automateId);
    }
}
