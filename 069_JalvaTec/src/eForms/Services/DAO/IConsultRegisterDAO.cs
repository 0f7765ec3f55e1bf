/*
 * Data-access contract for register consultations. It saves a returned consultation with the
 * acting user, counts and lists consultations by filter, and reads and updates pending register
 * consults.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{

    /// <summary>
    /// funcionalidades de Tabela: TB_CONSULTARCADASTRO
    /// </summary>
    public interface IConsultRegisterDAO : IDatabaseDAO
    {
        void SaveConsultRegister(Business.ConsultRegister.RetConsultRegisterVO retConsultRegister, UserEntityDTO user);

        /// <summary>
        /// Count and find take the same filter type, so one filter can drive both the total and the
        /// rows.
        /// </summary>
        int CountAllConsultRegister(Business.ConsultRegister.ConsultRegisterFilterVO filterData);

        List<Business.ConsultRegister.ConsultRegisterVO> FindAllConsultRegister(Business.ConsultRegister.ConsultRegisterFilterVO filterData);

        List<Business.RegisterConsult.RegisterConsultVO> GetPendingRegisterConsults();

        void UpdateRegisterConsults(Business.RegisterConsult.RegisterConsultVO consult);
    }
}
