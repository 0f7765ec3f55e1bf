/*
 * Exposes one lazily created MDFe factory whose cstat-to-URL table is loaded from
 * TBKNOWLEDGEBASEMDFE. Lookup and fallback come from the base class.
 */
using TORRELIO.eForms.CstatHelper.URLs.Abstract;
using JalvaTec.eForms.Services.Business.CstatUrl;

namespace TORRELIO.eForms.CstatHelper.URLs.MDFe
{
    public class MDFeUrlFactory : AbstractUrlFactory
    {
        private static MDFeUrlFactory _instance;

        public static MDFeUrlFactory Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new MDFeUrlFactory();
                }
                return _instance;
            }
        }

        protected override void RegisterUrls()
        {
            // Runs from the base constructor and replaces the default empty dictionary, so the
            // load happens once per instance.
            _urls = CstatUrlManager.GetUrlFromDatabase("TBKNOWLEDGEBASEMDFE");
        }
    }
}
