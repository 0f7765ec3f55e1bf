/*
 * Wraps a CT-e formulary configuration as an Entity. The SettingsXML string and the
 * SettingsFormularyXmlConfig object share one backing object, so writing either one replaces what
 * the other reads.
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
    public class CTeFormularySettingsVO : Entity
    {
         public virtual FormularyCTeVO SettingsFormularyXmlConfig { get; set; }
        public virtual String SettingsXML
        {
            // The string is serialized again on every read, so it always matches the current
            // object graph and is never cached.
            get { return (SerializeHelper.SerializeWithoutNamespace(this.SettingsFormularyXmlConfig)); }
            set { this.SettingsFormularyXmlConfig = (FormularyCTeVO)SerializeHelper.Deserialize(value, typeof(FormularyCTeVO)); }
        }

    }
}
