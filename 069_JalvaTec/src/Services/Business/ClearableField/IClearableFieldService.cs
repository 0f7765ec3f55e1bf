/*
 * Declares the business-service contract for ClearableFields records: list all, fetch or remove by
 * integer id, and insert, update or check a given record.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.Core.Service;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.ClearableField
{
    public interface IClearableFieldService : IBusinessService
    {
        List<ClearableFields> FindAllClearableFields();
        ClearableFields FindClearableFieldsById(int id);
        void InsertClearableFields(ClearableFields cfc);
        void RemoveClearableFields(int id);
        void UpdateClearableFields(ClearableFields cfc);
        void CheckClearableFields(ClearableFields cfc);
    }
}
