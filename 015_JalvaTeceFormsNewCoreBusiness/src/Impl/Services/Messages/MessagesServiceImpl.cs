/*
 * Serves cstat message records. ServiceBase does generic persistence, and the DAO answers message
 * text and cstat list queries.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Messages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Messages;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Messages
{
	public class MessagesServiceImpl : ServiceBase<CstatMessagesVO>, IMessagesService
	{
		private IMessagesDAO dao = null;

		public MessagesServiceImpl(IMessagesDAO messagesDao) : base(messagesDao)
		{
			this.dao = messagesDao;
		}
        /// <summary>
        /// When generateError is true, a plain Exception is thrown before anything is stored.
        /// Otherwise this is the same as the single-argument Create inherited from ServiceBase.
        /// </summary>
        public CstatMessagesVO Create(CstatMessagesVO entity, bool generateError)
        {
            if (generateError)
                throw new Exception("DEUPAU");
            return base.Create(entity);
        }

        /// <summary>
        /// Recupera uma mensagen pelo CSTAT informado
        /// </summary>
        /// <param name="cstat">CSTAT para retornar uma mensagem</param>
        /// <returns>Mensagem recuperada</returns>
        public string GetMessage(Int32 cstat, MessageKindEnum kind)
        {
            return dao.GetMessageByCstatAndType(cstat, kind);
        }

        /// <summary>
        /// The list overload lets one query cover several message kinds, while the overload below
        /// takes a single kind. Both pass the allowed flag through to filter the cstats.
        /// </summary>
        public List<int> GetCstatsByAllowed(bool allowed, List<MessageKindEnum> kinds)
        {
            return dao.GetCstatsByAllowed(allowed, kinds);
        }

        public List<int> GetCstatsByAllowed(bool allowed, MessageKindEnum kind)
        {
            return dao.GetCstatsByAllowed(allowed, kind);
        }
    }
}
