/*
 * Business contract with two inserts, one for an NFe emission reconciliation record and one for an
 * NFe reception record, each taking its own VO type.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.TaxFinancialReconciliation;

namespace JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira
{
    public interface ITaxFinancialReconciliationService: IBusinessService
    {
        void InsertNFeEmissionCFF(NFeEmissionTaxFinancialReconciliationVO nfeEmission);
        void InsertNFeReceptionCFF(NFeReceptionTaxFinancialReconciliationVO nfeReception);
    }
}
