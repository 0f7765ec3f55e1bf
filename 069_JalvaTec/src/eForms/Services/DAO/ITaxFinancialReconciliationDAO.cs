using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.TaxFinancialReconciliation;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Tax and financial reconciliation records of issued and received NFe.
    /// </summary>
    public interface ITaxFinancialReconciliationDAO : IDatabaseDAO
    {
        void InsertNFeEmissionCFF(NFeEmissionTaxFinancialReconciliationVO nfe);
        void InsertNFeReceptionCFF(NFeReceptionTaxFinancialReconciliationVO nfeReception);
    }
}
