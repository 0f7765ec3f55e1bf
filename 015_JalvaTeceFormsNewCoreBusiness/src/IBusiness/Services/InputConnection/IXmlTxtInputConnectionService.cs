using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.InputConnection
{
    /// <summary>
    /// Xml Txt Input Connection Service, as XmlTxtInputConnectionServiceImpl (015) implements it.
    /// </summary>
    public interface IXmlTxtInputConnectionService : IServiceBase<XmlTxtInputConnectionVO>
    {
    }
}
