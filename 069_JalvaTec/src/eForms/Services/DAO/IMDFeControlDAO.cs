/*
 * Declares MDFe control storage, with removal by log document id. It checks for and creates its
 * database structure, and lists log document ids related to a given MDFeControlVO.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.MDFeControl;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IMDFeControlDAO
    {
        void Add(MDFeControlVO mdfeControl);
        void Remove(long logDocId);
        void Update(MDFeControlVO mdfeControl);
        bool DatabaseStructureExists();
        bool CreateDatabaseStructure();
        List<long> FindListLogDocIdWhoBlocksMdFeSend(MDFeControlVO mdfeControl);
        List<long> FindListPreviousLogDocIdForPlate(MDFeControlVO mdfeControl);
    }
}
