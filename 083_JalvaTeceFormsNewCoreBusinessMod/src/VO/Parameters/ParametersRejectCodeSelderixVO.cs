/*
 * Binds the reject-code list type to the generic parameters base.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    public class ParametersRejectCodeSelderixVO : AbstractParametersVO<ParametersRejectCodeSelderixXmlConfigVO> { }
}
