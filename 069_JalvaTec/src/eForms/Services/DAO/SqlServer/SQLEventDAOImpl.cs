/*
 * Writes event records and event lots to SQL Server. Both InsertEvent overloads add a TBEVENT row
 * and read back its identity. InsertEventLot adds a TBLOTS row and then one TBPROCESSLOTS row
 * pointing at it for each ready processor. Every statement runs on the inherited dbConnection and
 * dbTransaction, and each generated key is written back onto the object passed in.
 */
#region NAMESPACES

using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Processor.Core;

#endregion

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
	public class SQLEventDAOImpl : AbstractEventDAOImpl
    {
        /// <summary>
        /// Uses the event type's numeric value and the event date read from the event XML, leaves
        /// NPROT, CSTAT and DHREGEVENTO out of the insert, and always sets COLDED to 0.
        /// </summary>
        public override void InsertEvent(EventProcessorVO eventProcessor)
        {
            string query = @"INSERT INTO TBEVENT 
                                (TPEVENTO, NSEQ, EVENTDATE, LOGDOCID, PROCESSDATAID, COLDED)
                           VALUES
                                ({0}TPEVENTO, {0}NSEQ, {0}EVENTDATE, {0}LOGDOCID, {0}PROCESSDATAID, {0}COLDED)
                           SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("TPEVENTO", eventProcessor.EventType.GetHashCode());
            parameters.Add("NSEQ", eventProcessor.EventSequentialNumber);
            parameters.Add("EVENTDATE", EventsHelper.GetEventDate(eventProcessor.eXml));
            parameters.Add("LOGDOCID", eventProcessor.LogDocID);
            parameters.Add("PROCESSDATAID", eventProcessor.ProcessDataID);
            parameters.Add("COLDED", 0);

            // SELECT CONVERT(bigint, SCOPE_IDENTITY()) returns the identity created by this
            // INSERT, not one created by a trigger, as a bigint that GetLong turns into EventID.
            eventProcessor.EventID = GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction,
                CommandType.Text, query, parameters));
        }
        /// <summary>
        /// Copies the protocol number, status code and registration time straight from eventsVO, so
        /// those columns are filled at insert time.
        /// </summary>
        public override void InsertEvent(EventsVO eventsVO)
        {
            string query = @"INSERT INTO TBEVENT 
                                (TPEVENTO, NSEQ, EVENTDATE, LOGDOCID, NPROT, CSTAT, PROCESSDATAID, DHREGEVENTO, COLDED)
                           VALUES
                                ({0}TPEVENTO, {0}NSEQ, {0}EVENTDATE, {0}LOGDOCID, {0}NPROT, {0}CSTAT, {0}PROCESSDATAID, {0}DHREGEVENTO, {0}COLDED)
                           SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("TPEVENTO", eventsVO.TpEvento);
            parameters.Add("NSEQ", eventsVO.NSeq);
            parameters.Add("EVENTDATE", eventsVO.EventDate);
            parameters.Add("LOGDOCID", eventsVO.LogDocid);
            parameters.Add("NPROT", eventsVO.NProt);
            parameters.Add("CSTAT", eventsVO.CStat);
            parameters.Add("PROCESSDATAID", eventsVO.ProcessDataID);
            parameters.Add("DHREGEVENTO", eventsVO.DHRegEvento);
            parameters.Add("COLDED", 0);

            eventsVO.EventID = GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction,
                CommandType.Text, query, parameters));
        }

        /// <summary>
        /// Creates a lot in Created status for the group's job, stamped with local time, and links
        /// each ready processor to it. With no ready processors, the lot row is still inserted.
        /// </summary>
        public override void InsertEventLot(EventProcessorsGroup lotGroup)
        {
            string query = @"INSERT INTO TBLOTS
                                (JOBID, CREATEDATE, LOTSTATUS)
                           VALUES
                                ({0}JOBID, {0}CREATEDATE, {0}LOTSTATUS)
                           SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", lotGroup.Job.id);
            parameters.Add("CREATEDATE", DateTime.Now);
            parameters.Add("LOTSTATUS", LotStatus.Created.GetHashCode());

            long lotId = GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction,
                CommandType.Text, query, parameters));

            foreach (IProcessor processor in lotGroup.ReadyProcessors)
            {
                query = @"INSERT INTO TBPROCESSLOTS
                            (PROCESSID, LOTID)
                        VALUES
                            ({0}PROCESSID, {0}LOTID)";

                query = string.Format(query, dbProvider.DBParameterPrefix());

                // Clearing leaves only PROCESSID and LOTID bound for each link insert, dropping
                // the lot insert's parameters and the previous iteration's values.
                parameters.Clear();
                parameters.Add("PROCESSID", processor.ProcessorData.ProcessID);
                parameters.Add("LOTID", lotId);

                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction,
                    CommandType.Text, query, parameters, false);              
            }

            // LotId is set only after every link insert has returned, so an exception along the
            // way leaves it unchanged.
            lotGroup.LotId = lotId;
        }

    }
}
