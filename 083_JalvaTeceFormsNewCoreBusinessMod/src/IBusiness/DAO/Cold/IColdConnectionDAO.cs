/*
 * Adds one lookup to IDaoBase for ColdConnectionVO. It finds a document in a cold table by the
 * table's name and the document key, and returns it as a ProcessVO.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Cold
{
    /// <summary>
    /// Cold ConnectionDAO, as ColdConnectionDAOImpl (022) implements it.
    /// </summary>
    public interface IColdConnectionDAO : IDaoBase<ColdConnectionVO>
    {
        ProcessVO GetDocumentInCold(string tableName, string documentKey);
    }
}
