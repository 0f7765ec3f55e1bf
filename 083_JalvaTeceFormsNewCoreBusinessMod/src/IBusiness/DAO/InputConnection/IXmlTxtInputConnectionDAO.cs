using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.InputConnection
{
    /// <summary>
    /// Data access of XmlTxtInputConnectionVO, as XmlTxtInputConnectionDAOImpl (022) implements it.
    /// </summary>
    public interface IXmlTxtInputConnectionDAO : IDaoBase<XmlTxtInputConnectionVO>
    {

    }
}
