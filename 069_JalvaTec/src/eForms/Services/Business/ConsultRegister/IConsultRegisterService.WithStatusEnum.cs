/*
 * Declares an enabled status enum and the contract for register consultations. OnlyConsultRegister
 * and ConsultRegisterAndSave take the same filter and return the type SaveConsultRegister accepts
 * with a user; counting and listing share a filter type, and pending consults are fetched as a
 * list and updated one at a time.
 */
using JalvaTec.Core.Service;
using System.Collections.Generic;
using System.ComponentModel;
using JalvaTec.eForms.Services.Business.RegisterConsult;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.eForms.Services.Business.ConsultRegister
{
    /// <summary>
    /// NotEnabled is 0, so an unset status field reads as not enabled.
    /// </summary>
    public enum ConsultRegisterStatusEnum
    {
        [Description("Não Habilitado")]
        NotEnabled = 0,
        [Description("Habilitado")]
        Enabled = 1
    }

    public interface IConsultRegisterService : IBusinessService
    {
        RetConsultRegisterVO OnlyConsultRegister(ConsultRegisterFilterVO filter);
        RetConsultRegisterVO ConsultRegisterAndSave(ConsultRegisterFilterVO filter);
        void SaveConsultRegister(RetConsultRegisterVO retConsultRegister, UserEntityDTO user);
        int CountAllConsultRegister(ConsultRegisterFilterVO filterData);
        List<ConsultRegisterVO> FindAllConsultRegister(ConsultRegisterFilterVO filterData);
        List<RegisterConsultVO> GetPendingRegisterConsults();
        void UpdateRegisterConsults(RegisterConsultVO consult);
    }
}
