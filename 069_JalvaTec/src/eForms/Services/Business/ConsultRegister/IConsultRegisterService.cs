using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.RegisterConsult;

namespace JalvaTec.eForms.Services.Business.ConsultRegister
{
   /// <summary>
   /// Interface de serviço de Consulta de Cadastro
   /// </summary> 
    public interface IConsultRegisterService : IBusinessService
    {
       
        #region Consulta de Cadastro
        /// <summary>
        /// Consulta cadastro no ambiente nacional ou SVRS
        /// </summary>
        /// <param name="filter">Informações para a consultas</param>
        RetConsultRegisterVO OnlyConsultRegister(ConsultRegisterFilterVO filter);
        /// <summary>
        /// Consulta e grava cadastro no ambiente nacional ou SVRS
        /// </summary>
        /// <param name="filter">Informações para a consultas</param>
        RetConsultRegisterVO ConsultRegisterAndSave(ConsultRegisterFilterVO filter);
        /// <summary>
        /// Grava consulta de cadastro
        /// </summary>
        void SaveConsultRegister(RetConsultRegisterVO retConsultRegister, User.UserEntityDTO user);
        /// <summary>
        /// Soma todos os registros existentes de consulta de cadastro com o filtro informado
        /// </summary>
        int CountAllConsultRegister(ConsultRegisterFilterVO filterData);
        /// <summary>
        /// Retorna os registros existentes de consulta de cadastro existentes com o filtro informado
        /// </summary>
        List<ConsultRegisterVO> FindAllConsultRegister(ConsultRegisterFilterVO filterData);

        /// <summary>
        /// Retorna uma lista de consultas de cadastro pendentes de envio/resposta da SEFAZ.
        /// </summary>
        /// <returns>Lista de consultas de cadtro com status Pendente ou aguardando resposta</returns>
        List<RegisterConsultVO> GetPendingRegisterConsults();

        /// <summary>
        /// Atualiza uma consulta de cadastro.
        /// </summary>
        /// <param name="consult">Consulta de cadastro a ser atualizada</param>
        void UpdateRegisterConsults(RegisterConsultVO consult);

        #endregion Consulta de Cadastro
    }
}
