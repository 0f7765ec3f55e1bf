using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.Core.Business.Context
{
    /// <summary>
    /// The database access facade of the default context under the name the batch processors call it by
    /// (InvokeSingleMethod, InvokeTransactionMethods).
    /// </summary>
    public static class TransactionContextManager
    {
        public static IDatabaseAccessFacade Instance
        {
            get { return (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade"); }
        }
    }
}
