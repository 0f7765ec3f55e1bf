/*
 * Exposes one lazily created NFe factory whose cstat-to-URL table is loaded from
 * TBKNOWLEDGEBASENFE. Lookup and fallback come from the base class.
 */
using TORRELIO.eForms.CstatHelper.URLs.Abstract;
using JalvaTec.eForms.Services.Business.CstatUrl;

namespace TORRELIO.eForms.CstatHelper.URLs.NFe
{
    public class NFeUrlFactory: AbstractUrlFactory
    {
        private static NFeUrlFactory _instance;

        public static NFeUrlFactory Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new NFeUrlFactory();
                }
                return _instance;
            }
        }

        protected override void RegisterUrls()
        {
            // Runs from the base constructor and replaces the default empty dictionary, so the
            // load happens once per instance.
            _urls = CstatUrlManager.GetUrlFromDatabase("TBKNOWLEDGEBASENFE");
        }
    }
}
