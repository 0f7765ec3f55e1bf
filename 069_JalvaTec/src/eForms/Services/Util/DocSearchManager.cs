/*
 * Keeps one shared wrapper, created on first access to Instance, that owns a
 * JalvaTec.DocSearch.DocSearchManager configured from the certificate settings in GeneralSettings.
 * Callers reach the inner search manager through the public DocSearch field.
 */
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Manager;
using JalvaTec.Security;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Util
{
    public class DocSearchManager
    {
        private static DocSearchManager _instance;

        public static DocSearchManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DocSearchManager();
                }
                return _instance;
            }
        }

        public JalvaTec.DocSearch.DocSearchManager DocSearch = null;
        private IConfigService _configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);

        public DocSearchManager()
        {
            if (this.DocSearch == null)
            {
                // Only the web API URL and the object expiration time are passed on from
                // GeneralSettings. They are read when the instance is built, so those settings
                // must be available when Instance is first read.
                CertificatesConfigVO certificateVO = new CertificatesConfigVO
                {
                    UrlWebApi = GeneralSettings.Instance.CertificatesConfig.UrlWebApi,
                    ObjectExpirationTimeInMinutes = GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes
                };
                this.DocSearch = new JalvaTec.DocSearch.DocSearchManager(certificateVO);
            }
        }
    }
}
