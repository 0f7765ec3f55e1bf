/*
 * Adds NFe-specific settings to TorrelioEletronicJobVO: nullify and CanInu automation flags, a
 * dynamic field, three medical-line flags, an e-mail account with a body subject, and a flag for
 * an all-products line. Unlike TorrelioCteJobVO, the e-mail account and body subject have no
 * paired id properties here.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.FormatField;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TorrelioNfeJobVO : TorrelioEletronicJobVO
    {
        public virtual bool AutomateNullify { get; set; }
        
        public virtual bool AutomateCanInu { get; set; }

        public virtual DynamicFieldVO DynamicField { get; set; }

        public virtual bool UseMedicalSummaryLine { get; set; }

        public virtual bool IgnoreFirstMedicalLine { get; set; }

        public virtual bool IgnoreMedical { get; set; }

        public virtual EmailAccountVO EmailAccount { get; set; }
        
        public virtual BodySubjectVO EmailBodySubject { get; set; }

        public virtual bool CreateAllProductsLine { get; set; }
    }
}
