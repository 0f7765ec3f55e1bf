/*
 * Extends TorrelioJobVO with form-job data: an executor reference, an automatic fields
 * configuration, a short sequential control value, PJL header and footer text, and a list of
 * formularies. Every member is a virtual auto-property with no initializer, so each one is null or
 * 0 until set.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TorrelioFormJobVO : TorrelioJobVO
    {
        #region Membros

        public virtual JobExecutorVO _executor { get; set; }

        public virtual AutomaticFieldsConfigXmlVO _automaticFieldsConfigXml { get; set; }

        public virtual short _sequentialControl { get; set; }

        public virtual string _pjlHeaderData { get; set; }

        public virtual string _pjlFooterData { get; set; }

        public virtual IList<FormularyVO> _formularys { get; set; }

        #endregion
    }

}
