using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Formulary {

    /// <summary>
    /// Four parallel method sets cover generic formularies, CTe, CTeOS and MDFe. Each set has Add,
    /// which returns the new code, plus Get, Set, Remove, Check and FindByCode. Only the generic
    /// set filters its listing: by TorrelioJobVO, or by id and nddjobid in the DataSet overload.
    /// The CTe, CTeOS and MDFe listings take no arguments. Remove takes the whole formulary object,
    /// not its code. AddCTeOSFormulary and AddMDFeFormulary declare an int return code. The CTeOS
    /// and MDFe finders do not document theirs.
    /// </summary>
    public interface IFormularyService : IBusinessService {

        /// <summary>
        /// Insere um formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser inserido.</param>
        /// <returns>O codigo do formulário.</returns>
        int AddFormulary(FormularyVO Formulary);

        /// <summary>
        /// Retorna todos os formulários cadastrados.
        /// </summary>
        /// <returns>Lista com os formulários.</returns>
        List<FormularyVO> GetFormularys(TorrelioJobVO TorrelioJob);

        /// <summary>
        /// Retorna todos os formulários cadastrados.
        /// </summary>
        /// <returns>Lista com os formulários.</returns>
        System.Data.DataSet GetFormularys(int id, int nddjobid);

        /// <summary>
        /// Altera um formulário existente.
        /// </summary>
        /// <param name="Formulary">O formulário a ser alterado.</param>
        void SetFormulary(FormularyVO Formulary);

        /// <summary>
        /// Remove um formulário existente formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser removido.</param>
        void RemoveFormulary(FormularyVO Formulary);

        /// <summary>
        /// Verifica a validade de um formulário.
        /// </summary>
        /// <param name="form">Formulário a ser verificado.</param>
        void CheckForm(FormularyVO form);

        /// <summary>
        /// Retorna um formulario atraves do codigo informado.
        /// </summary>
        /// <param name="id">Codigo do formulario</param>
        /// <returns>Formulario correspondente.</returns>
        FormularyVO FindFormularyByCode(int id);

        /// <summary>
        /// Only a formulary id is passed; no parent value is part of this call.
        /// </summary>
        void UpdateParentId(int id);

        // CTEs

        /// <summary>
        /// Insere um formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser inserido.</param>
        /// <returns>O codigo do formulário.</returns>
        int AddCTeFormulary(FormularyCTe Formulary);

        /// <summary>
        /// Retorna todos os formulários cadastrados.
        /// </summary>
        /// <returns>Lista com os formulários.</returns>
        List<FormularyCTe> GetCTeFormularys();

        /// <summary>
        /// Altera um formulário existente.
        /// </summary>
        /// <param name="Formulary">O formulário a ser alterado.</param>
        void SetCTeFormulary(FormularyCTe Formulary);

        /// <summary>
        /// Remove um formulário existente formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser removido.</param>
        void RemoveCTeFormulary(FormularyCTe Formulary);

        /// <summary>
        /// Verifica a validade de um formulário.
        /// </summary>
        /// <param name="form">Formulário a ser verificado.</param>
        void CheckFormCTe(FormularyCTe form);

        /// <summary>
        /// Retorna um formulario atraves do codigo informado.
        /// </summary>
        /// <param name="id">Codigo do formulario</param>
        /// <returns>Formulario correspondente.</returns>
        FormularyCTe FindCTeFormularyByCode(int id);

        //CTeOS

        /// <summary>
        /// Insere um formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser inserido.</param>
        /// <returns>O codigo do formulário.</returns>
        int AddCTeOSFormulary(FormularyCTeOS Formulary);

        /// <summary>
        /// Retorna todos os formulários cadastrados.
        /// </summary>
        /// <returns>Lista com os formulários.</returns>
        List<FormularyCTeOS> GetCTeOSFormularys();

        /// <summary>
        /// Altera um formulário existente.
        /// </summary>
        /// <param name="Formulary">O formulário a ser alterado.</param>
        void SetCTeOSFormulary(FormularyCTeOS Formulary);

        /// <summary>
        /// Remove um formulário existente formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser removido.</param>
        void RemoveCTeOSFormulary(FormularyCTeOS Formulary);

        /// <summary>
        /// Verifica a validade de um formulário.
        /// </summary>
        /// <param name="form">Formulário a ser verificado.</param>
        void CheckFormCTeOS(FormularyCTeOS form);

        /// <summary>
        /// Retorna um formulario atraves do codigo informado.
        /// </summary>
        /// <param name="id">Codigo do formulario</param>
        FormularyCTeOS FindCTeOSFormularyByCode(int id);

        // MDFe

        /// <summary>
        /// Insere um formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser inserido.</param>
        /// <returns>O codigo do formulário.</returns>
        int AddMDFeFormulary(FormularyMDFe Formulary);

        /// <summary>
        /// Retorna todos os formulários cadastrados.
        /// </summary>
        /// <returns>Lista com os formulários.</returns>
        List<FormularyMDFe> GetMDFeFormularys();

        /// <summary>
        /// Altera um formulário existente.
        /// </summary>
        /// <param name="Formulary">O formulário a ser alterado.</param>
        void SetMDFeFormulary(FormularyMDFe Formulary);

        /// <summary>
        /// Remove um formulário existente formulário.
        /// </summary>
        /// <param name="Formulary">O formulário a ser removido.</param>
        void RemoveMDFeFormulary(FormularyMDFe Formulary);

        /// <summary>
        /// Verifica a validade de um formulário.
        /// </summary>
        /// <param name="form">Formulário a ser verificado.</param>
        void CheckFormMDFe(FormularyMDFe form);

        /// <summary>
        /// Retorna um formulario atraves do codigo informado.
        /// </summary>
        /// <param name="id">Codigo do formulario</param>
        FormularyMDFe FindMDFeFormularyByCode(int id);

    }
}
