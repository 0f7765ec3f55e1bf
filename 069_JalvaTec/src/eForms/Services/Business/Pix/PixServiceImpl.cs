/*
 * Reads and writes Pix records through the IPixDAO from the shared DatabaseContext provider, with
 * a fresh connection per call that is disposed when the call ends. Reads hand the connection to
 * the DAO without opening it or starting a transaction. Writes open the connection, run the DAO
 * call inside a transaction and commit it.
 */
using System.Collections.Generic;

using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.Pix;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.Pix
{
    public class PixServiceImpl : IPixService, IBusinessService
    {
        public List<PixVO> GetPixToProcess()
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using ( var conn = provider.CreateConnection() )
            {
                var dao = (IPixDAO)provider.GetDAO(DAOConst.PixDAO, conn);
                return dao.GetPixToProcess();
            }
        }

        public void AddPixToProcess(PixVO pix)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using ( var conn = provider.CreateConnection() )
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPixDAO)provider.GetDAO(DAOConst.PixDAO, conn, tran);
                dao.AddPixToProcess(pix);

                // The commit is reached only when the DAO call returns. If the call throws, the
                // exception propagates and the using block disposes the connection with the
                // transaction uncommitted.
                provider.CommitTransaction(tran);
            }
        }

        public void UpdatePixToProcess(PixVO pix)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using ( var conn = provider.CreateConnection() )
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPixDAO)provider.GetDAO(DAOConst.PixDAO, conn, tran);
                dao.UpdatePix(pix);

                provider.CommitTransaction(tran);
            }
        }
        public PixVO GetPix(string documentKey)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using ( var conn = provider.CreateConnection() )
            {
                var dao = (IPixDAO)provider.GetDAO(DAOConst.PixDAO, conn);
                return dao.GetPix(documentKey);
            }
        }
    }
}
