/*
 * Data-access object for XmlTxtInputConnectionVO rows that adds nothing beyond the DaoBase
 * methods.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.InputConnection;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.InputConnection
{
    public class XmlTxtInputConnectionDAOImpl : DaoBase<XmlTxtInputConnectionVO>, IXmlTxtInputConnectionDAO
    {
    }
}
