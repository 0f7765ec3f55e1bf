/*
 * Declares an empty subclass of AbstractDFeInstanceDAOImpl; it overrides and adds no members.
 */
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.DFeService;
using System.Dynamic;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDFeInstanceDAOImpl : AbstractDFeInstanceDAOImpl
    {
    }
}
