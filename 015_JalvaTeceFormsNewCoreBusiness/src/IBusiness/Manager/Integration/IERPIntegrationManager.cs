/*
 * Reports document results to the ERP side. One call handles print outcomes by document key, and
 * one general call takes a file path, XML and ERP call kind. Both take an integration ID and the
 * caller's logger and return a bool.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Integration
{
    /// <summary>
    /// ERP Integration Manager, as ERPIntegrationManager (015) implements it.
    /// </summary>
    public interface IERPIntegrationManager
    {
        bool IntegratePrint(TorrelioEletronicJobVO job, string documentKey, bool printed, int tpImp, int tpOp, long integrationID, ILog log);
        bool Integrate(TorrelioJobVO job, string pathFile, string xmlData, ERPCallEnum eERP, long integrationID, ILog log);
    }
}
