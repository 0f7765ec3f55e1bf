/*
 * Adds to IDaoBase<TechnicalManagerVO> one lookup that picks a single TechnicalManagerVO by CNPJ,
 * estate code, job type and an isCentral flag.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.TechnicalManager
{
    /// <summary>
    /// Technical ManagerDAO, as TechnicalManagerDAOImpl (022) implements it.
    /// </summary>
    public interface ITechnicalManagerDAO : IDaoBase<TechnicalManagerVO>
    {
        TechnicalManagerVO GetTechnicalManager(string cnpj, int estateCode, TorrelioJobTypeEnum jobType, bool isCentral);
    }
}
