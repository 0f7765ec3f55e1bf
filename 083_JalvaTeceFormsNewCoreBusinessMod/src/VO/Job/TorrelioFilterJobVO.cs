/*
 * Extends TorrelioJobVO with an integration, its file text and a list of formularies. The list is
 * not created here, so it is null until assigned.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TorrelioFilterJobVO : TorrelioJobVO
    {

        public virtual IntegrationVO Integration { get; set; }

        public virtual string FileIntegration { get; set; }

        public virtual List<FormularyVO> Formularys { get; set; }
    }
}
