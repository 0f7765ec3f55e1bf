/*
 * Every logo operation runs as one logo DAO call on a connection of its own. The provider from
 * DatabaseContext creates that connection and hands back a DAO bound to it. The using block
 * disposes the connection once the DAO call returns. No state is kept between calls, so the
 * methods need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.Logos
{
    /// <summary>
    /// Logos of the formularies: each call opens its own connection through the shared provider and
    /// hands on to the logo DAO.
    /// </summary>
    public class LogoServiceImpl : ILogoService, IBusinessService
    {
        public bool SaveLogo(LogoVO logo)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                // The cast throws InvalidCastException if the provider returns something other
                // than an ILogoDAO for this key.
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                return dao.SaveLogo(logo);
            }
        }

        /// <summary>
        /// Nothing here calls CanDeleteLogo before deleting. The check and the delete each run on a
        /// separate connection.
        /// </summary>
        public Boolean DeleteLogo(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                return dao.DeleteLogo(id);
            }
        }

        public IEnumerable<LogoVO> GetLogos()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                // The result is copied into a list while the connection is still open. The caller
                // can then enumerate it after the using block has disposed the connection.
                return new List<LogoVO>(dao.GetLogos());
            }
        }

        public LogoVO GetLogoById(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                return dao.GetLogoById(id);
            }
        }

        public LogoVO GetLogoByName(string name)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                return dao.GetLogoByName(name);
            }
        }

        public bool CanDeleteLogo(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                return dao.CanDeleteLogo(id);
            }
        }

        /// <summary>
        /// SaveLogo does not run this name check itself. Any check against duplicate names has to
        /// be called separately, on its own connection.
        /// </summary>
        public Boolean ExistsLogoWithSameName(string name)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                ILogoDAO dao = (ILogoDAO)provider.GetDAO(DAOConst.LogoDAO, cnn);
                return dao.ExistsLogoWithSameName(name);
            }
        }
    }
}
