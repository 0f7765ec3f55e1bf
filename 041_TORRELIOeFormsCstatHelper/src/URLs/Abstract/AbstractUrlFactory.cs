/*
 * Resolves a cstat code to a help URL. Subclasses fill _urls while the base constructor runs, and
 * GetUrl looks the code up there, falling back to a fixed index page.
 */
using TORRELIO.eForms.CstatHelper.Interfaces;
using JalvaTec.eForms.Services.Business.CstatUrl;
using System.Collections.Generic;

namespace TORRELIO.eForms.CstatHelper.URLs.Abstract
{
    public abstract class AbstractUrlFactory: IUrlFactory
    {
        protected IDictionary<int, string> _urls = new Dictionary<int, string>();

        public AbstractUrlFactory()
        {
            RegisterUrls();
        }

        protected abstract void RegisterUrls();

        public virtual string GetUrl(int cstat)
        {
            // Codes below 200 get null; any code of 200 or more gets a non-null URL.
            if (cstat < 200)
            {
                return null;
            }

            var urlIndex = "https://helpcenter.example/kb/Current/solucao-de-problemas";

            _urls.TryGetValue(cstat, out var value);

            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return urlIndex;
        }
    }
}
