/*
 * Persists a parameters record as an Entity tagged with a ParametersTypeEnum value in Type, with
 * no other members.
 */
using System;

using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.VO;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    public class ParametersVO : Entity
    {

        public virtual ParametersTypeEnum Type { get; set; }
        
    }
}
