using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.Services.Business.FormatFields
{
    /// <summary>
    /// FormatFields is written fully qualified because, inside this namespace, the short name
    /// resolves to the enclosing namespace JalvaTec.eForms.Services.Business.FormatFields.
    /// </summary>
    public interface IFormatFieldsService : IBusinessService
    {
        List<JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields> FindAllFormatFields();

        JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields FindFormatFieldsById(long id);

        void InsertFormatFields(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields ffc);

        void RemoveFormatFields(long id);

        void UpdateFormatFields(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields ffc);

        /// <summary>
        /// Check some business rule
        /// </summary>
        /// <param name="ffc"></param>
        void CheckFormatFields(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields ffc);
    }
}
