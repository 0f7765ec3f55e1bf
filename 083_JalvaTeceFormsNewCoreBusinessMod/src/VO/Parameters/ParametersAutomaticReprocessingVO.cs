/*
 * Binds ParametersAutomaticReprocessingXmlConfigVO to the generic parameters base, adding no
 * members of its own.
 */
using JalvaTec.eForms.New.Core.VO;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    public class ParametersAutomaticReprocessingVO : AbstractParametersVO<ParametersAutomaticReprocessingXmlConfigVO>
    {

    }
}
