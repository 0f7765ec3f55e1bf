using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO.Formulary;

namespace JalvaTec.Services.Business.DynamicField {
    /// <summary>
    /// Dynamic fields are identified by an int code. FindDynamicFieldByCode and RemoveDynamicField
    /// take that code, while Insert and Update take the whole DynamicFields object.
    /// </summary>
    public interface IDynamicFieldService : IBusinessService {

        void InsertDynamicField(DynamicFields objDynamicField);


        void RemoveDynamicField(int id);


        void UpdateDynamicField(DynamicFields objDynamicField);


        /// <summary>
        /// Checks a FieldBase item, which is separate from CheckDynamicFieldDefinition, the check
        /// that validates a whole DynamicFields definition.
        /// </summary>
        void CheckFieldItem(FieldBase field);
        
        /// <summary>
        /// Retorna todos os campos dinamicos cadastrados.
        /// </summary>
        /// <returns>Dataset com os campos dinamicos cadastrados.</returns>
        System.Data.DataSet FindAllDynamicFields();
        
        /// <summary>
        /// Retorna uma definição de um campo dinamico atraves de seu codigo.
        /// </summary>
        /// <param name="id">Codigo do campo dinamico.</param>
        /// <returns>Campo dinamico representado pelo codigo.</returns>
        DynamicFields FindDynamicFieldByCode(int id);

        /// <summary>
        /// Checa a validade da definição de um campo dinamico.
        /// </summary>
        /// <param name="definition">Definição do campo.</param>
        void CheckDynamicFieldDefinition(DynamicFields definition);
    }

}
