/*
 * Declares the Oracle email data-access class, which adds no members of its own and takes all of
 * its behavior from AbstractEmailDAOImpl.
 */
using System.Data.OracleClient;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Validation;
using JalvaTec.Security;
using log4net;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Business.OutputConnection;


namespace JalvaTec.Services.DAO.Oracle
{
    class OracleEmailDAOImpl : AbstractEmailDAOImpl
    {
    }
}
