/*
 * Picks the IWSCaller that WSFacade.CallWS and WSFacade.GetWS send every request to. The checks
 * run in a fixed order: the SVRS flag first, then the contingency flag, then the numeric uf code.
 * In the last two steps, whether url contains the character '4' chooses between a 400 caller and
 * an older one.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.Interface;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.AM._400;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.AN;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.BA._310;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.BA._400;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.CA._400;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.MT._400;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.PE._400;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.PR._310;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.RS;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.SP._400;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.SVAN;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Factory
{
    internal class WSFactory
    {
        /// <summary>
        /// url is read with String.Contains, an ordinal, case-sensitive test, so it must be
        /// non-null on every path except useSVRS true. A '4' anywhere in it counts, so a 4 that
        /// appears only in the host still selects the 400 branch.
        /// </summary>
        public static IWSCaller GetWSClass(int uf, int ambientType, bool isContingency, string url, bool useSVRS)
        {
            // This is checked before contingency and uf, so true returns WSRioGrandeDoSul400
            // whatever the other arguments hold.
            if (useSVRS)
                return WSRioGrandeDoSul400.Instance;

            #region Contingência

            // In contingency the uf code is ignored and only url decides.
            if (isContingency)
            {
                if (url.Contains("4"))
                {
                    // Example: a url containing both '4' and 'svc' returns
                    // WSVirtualAmbienteNacioal400, while one with '4' but neither marker returns
                    // WSRioGrandeDoSul400. Matching is case-sensitive, so 'SVC' does not count.
                    if (url.Contains("sefazvirtual.fazenda") || url.Contains("svc"))//fores SVC -  contigencia 
                        return WSVirtualAmbienteNacioal400.Instance;
                    else
                        return WSRioGrandeDoSul400.Instance;
                }
                else
                {
                    return WSDefault.Instance;
                }
            }

            #endregion

            // Each case maps one or more uf codes to a pair of callers, and the first is taken
            // when url contains '4'.
            switch (uf)
            {
                case 21:
                    return url.Contains("4") ? (IWSCaller)WSVirtualAmbienteNacioal400.Instance : (IWSCaller)WSDefault.Instance;
                case 13:
                    return url.Contains("4") ? (IWSCaller)WSAmazonas400.Instance : (IWSCaller)WSDefault.Instance;
                case 51:
                    return url.Contains("4") ? (IWSCaller)WSMatoGrosso400.Instance : (IWSCaller)WSDefault.Instance;
                case 41:
                    // Example: uf 41 with a url containing '4' returns WSCeara400, otherwise
                    // WSParana310, which with WSBahia310 is one of only two older callers here
                    // that are not WSDefault.
                    return url.Contains("4") ? (IWSCaller)WSCeara400.Instance : (IWSCaller)WSParana310.Instance;
                case 29:
                    return url.Contains("4") ? (IWSCaller)WSBahia400.Instance : (IWSCaller)WSBahia310.Instance;
                case 35:
                    return url.Contains("4") ? (IWSCaller)WSSaoPaulo400.Instance : (IWSCaller)WSDefault.Instance;
                case 11:
                case 12:
                case 14:
                case 15:
                case 16:
                case 17:
                case 22:
                case 24:
                case 25:
                case 27:
                case 28:
                case 32:
                case 33:
                case 42:
                case 43:
                case 53:
                case 92:
                    return url.Contains("4") ? (IWSCaller)WSRioGrandeDoSul400.Instance : (IWSCaller)WSDefault.Instance;
                case 91:
                    return url.Contains("4") ? (IWSCaller)WSAmbienteNacional400.Instance : (IWSCaller)WSDefault.Instance;
                case 23:
                case 52:
                    return url.Contains("4") ? (IWSCaller)WSCeara400.Instance : (IWSCaller)WSDefault.Instance;
                case 26:
                    return url.Contains("4") ? (IWSCaller)WSPernambuco400.Instance : (IWSCaller)WSDefault.Instance;
                default:
                    // Unlisted codes, including 0, fall back to WSDefault400 or WSDefault.
                    return url.Contains("4") ? (IWSCaller)WSDefault400.Instance : (IWSCaller)WSDefault.Instance;
            }
        }
    }
}
