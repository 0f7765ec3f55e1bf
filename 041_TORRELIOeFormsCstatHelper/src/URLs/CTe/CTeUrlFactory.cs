/*
 * Exposes one lazily created CTe factory whose cstat-to-URL table is loaded from
 * TBKNOWLEDGEBASECTE. Lookup and fallback come from the base class.
 */
using TORRELIO.eForms.CstatHelper.URLs.Abstract;
using JalvaTec.eForms.Services.Business.CstatUrl;

namespace TORRELIO.eForms.CstatHelper.URLs.CTe
{
    public class CTeUrlFactory : AbstractUrlFactory
    {
        private static CTeUrlFactory _instance;

        public static CTeUrlFactory Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new CTeUrlFactory();
                }
                return _instance;
            }
        }
        protected override void RegisterUrls()
        {
            // Runs from the base constructor and replaces the default empty dictionary, so the
            // load happens once per instance.
            _urls = CstatUrlManager.GetUrlFromDatabase("TBKNOWLEDGEBASECTE");
        }
    }
}
