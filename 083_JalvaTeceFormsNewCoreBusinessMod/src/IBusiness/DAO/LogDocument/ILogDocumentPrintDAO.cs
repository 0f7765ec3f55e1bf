/*
 * Adds to IDaoBase<LogDocumentPrintVO> one batch lookup that takes a list of log document ids and
 * returns their print records together in a single list.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument
{
    /// <summary>
    /// Log Document PrintDAO, as LogDocumentPrintDAOImpl (022) implements it.
    /// </summary>
    public interface ILogDocumentPrintDAO : IDaoBase<LogDocumentPrintVO>
    {
        List<LogDocumentPrintVO> GetLogDocumentPrintedsByLogDocIds(List<long> logDocIds);
    }
}
