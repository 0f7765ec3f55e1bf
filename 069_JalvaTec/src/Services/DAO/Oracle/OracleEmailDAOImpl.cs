using System.Data.OracleClient;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Menu;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Util;
using JalvaTec.Framework.Data;
using JalvaTec.Framework.Services;
using JalvaTec.eForms.VO.Task;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Validation;
using JalvaTec.Security;
using JalvaTec.eForms.VO.Service;
using JalvaTec.Services.BLL.Manager;
using log4net;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Business.OutputConnection;
using Oblato.XmlManipulation;
using JalvaTec.Services.Business.DataSource;
using JalvaTec.eForms.VO.Form.Entry;
using JalvaTec.Services.Business.EntryDocument;


namespace JalvaTec.Services.DAO.Oracle
{
    /// <summary>
    /// The Oracle variant declares no members of its own. All its behaviour comes from
    /// AbstractEmailDAOImpl, and with no access modifier it is internal to its assembly.
    /// </summary>
    class OracleEmailDAOImpl : AbstractEmailDAOImpl
    {
    }
}
