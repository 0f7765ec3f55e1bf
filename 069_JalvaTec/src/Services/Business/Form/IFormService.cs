/*
 * Declares the form business service, which adds, lists, fetches, validates, updates and removes
 * FormVO records, with reads returned as lists or DataSets.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Form {
    public interface IFormService : IBusinessService {

        int AddForm(FormVO Mapper);

        List<FormVO> GetForms();

        FormVO GetForm(int id);
        /// <summary>
        /// This overload takes an id and returns a DataSet, unlike the parameterless List version.
        /// </summary>
        System.Data.DataSet GetForms(int id);

        System.Data.DataSet GetFormsForDatagrid(int id);

        void CheckForm(FormVO form);

        void RemoveForm(int formId);

        void UpdateForm(FormVO form);
    }

}
