/*
 * Declares list, lookup, insert, update and remove calls for FormatFields records on IDatabaseDAO,
 * with lookup and removal keyed by a long id.
 */
using JalvaTec.Core.DAO;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IFormatFieldsDAO : IDatabaseDAO
    {
        List<FormatFields> FindAllFormatFields();
        FormatFields FindFormatFieldsById(long id);
        void InsertFormatFields(FormatFields ffc);
        void RemoveFormatFields(long id);
        void UpdateFormatFields(FormatFields ffc);
    }
}
