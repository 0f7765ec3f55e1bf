/*
 * Declares the contract for MDFe control records. It adds, updates and removes them, checks for
 * and creates their database structure, and finds log document ids that block a send or precede
 * one for a plate.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.MDFeControl;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.MDFeControl
{
    public interface IMDFeControlService : IBusinessService
    {
        void Add(MDFeControlVO mdfeControl);
        void Remove(Int64 id);
        void Update(MDFeControlVO mdfeControl);
        Boolean DatabaseStructureExists();
        Boolean CreateDatabaseStructure();
        List<long> FindListLogDocIdWhoBlocksMdFeSend(MDFeControlVO mdfeControl);

        List<Int64> FindListPreviousLogDocIdForPlate(MDFeControlVO mdfeControl);
    }
}
