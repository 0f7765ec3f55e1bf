/*
 * Declares an Informix tool DAO that adds nothing to AbstractToolDAOImpl; all of its behaviour
 * comes from that base class.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Util;
using System.Data.Common;

namespace JalvaTec.eForms.Services.DAO.Informix
{
	public class IfxToolDAOImpl : AbstractToolDAOImpl
	{
	}
}
