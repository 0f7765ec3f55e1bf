/*
 * Stores an MDF-e formulary configuration as an Entity. Setting SettingsXML deserializes into a
 * new FormularyMDFeVO, and reading it serializes the current object each time.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalvaTec.eForms.New.Core.VO;
using System.Xml.Serialization;

using JalvaTec.eForms.New.Core.Business.Model.VO.Form;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Model.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
    public class MDFeFormularySettingsVO : Entity
    {
        public virtual FormularyMDFeVO SettingsFormularyXmlConfig { get; set; }
        public virtual String SettingsXML
        {
            get { return (SerializeHelper.SerializeWithoutNamespace(this.SettingsFormularyXmlConfig)); }
            // The direct cast throws if the helper returns another type, while a null result is
            // stored as null.
            set { this.SettingsFormularyXmlConfig = (FormularyMDFeVO)SerializeHelper.Deserialize(value, typeof(FormularyMDFeVO)); }
        }

    }
}
