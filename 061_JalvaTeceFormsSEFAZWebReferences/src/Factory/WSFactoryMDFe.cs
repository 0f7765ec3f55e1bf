using JalvaTec.eForms.SEFAZ.WebReferences.Interface;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.MDFe;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Factory
{
    /// <summary>
    /// Classe que realiza a comunicação com o WebService do SEFAZ.
    /// </summary>
    internal class WSFactoryMDFe
    {
        /// <summary>
        /// Realiza a chamada do WebService do SEFAZ de acordo com a UF e ambiente.
        /// </summary>
        /// <returns>IWSCaller como interface para realizar a chamada do Web Service</returns>
        public static IWSCallerMDFe GetWSClass()
        {
            // MDF-e uses a single caller for every state and environment; no parameter affects the
            // choice.
            return WSMDFeDefault.Instance;
        }
    }
}
