/*
 * Oracle tax and financial reconciliation data access; every behavior comes from its abstract
 * base.
 */
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    class OralcesTaxFinancialReconciliationDAOImpl : AbstractTaxFinancialReconciliationDAOImpl
    {
    }
}
