/*
 * Declares ColdServiceImpl as a class with no base type, fields or methods, so it carries no
 * behavior of its own.
 */
using System.Web.Services;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.Security;


namespace JalvaTec.eForms.New.Core.Business.Impl.Services
{
    public class ColdServiceImpl
    {
    }
}
