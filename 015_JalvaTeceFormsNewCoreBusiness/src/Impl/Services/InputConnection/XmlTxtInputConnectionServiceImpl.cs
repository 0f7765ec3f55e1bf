/*
 * Gives XML and text input connection records only the generic operations of ServiceBase, which
 * receives the DAO from the constructor. The constructor also stores that DAO in a typed field,
 * and the class adds no method of its own.
 */
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.InputConnection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.InputConnection
{
	public class XmlTxtInputConnectionServiceImpl : ServiceBase<XmlTxtInputConnectionVO>, IXmlTxtInputConnectionService
	{
		private IXmlTxtInputConnectionDAO dao = null;

		public XmlTxtInputConnectionServiceImpl(IXmlTxtInputConnectionDAO inputConnDao) : base(inputConnDao)
		{
			this.dao = inputConnDao;
		}

        
    }
}
