// Stand-in for Kentor.AuthServices.Owin.KentorAuthServicesAuthenticationOptions: the SAML2 sign-in settings.
using System.Collections.Generic;
using Kentor.AuthServices.Configuration;

namespace Kentor.AuthServices.Owin
{
    public class KentorAuthServicesAuthenticationOptions : IOptions
    {
        /// <param name="loadConfiguration">True would read the kentor.authServices config section; the
        /// sites pass false and set everything in code, which is all this stand-in supports.</param>
        public KentorAuthServicesAuthenticationOptions(bool loadConfiguration)
        {
            if (loadConfiguration)
                throw new System.NotSupportedException("Settings come from code: pass false.");
            AuthenticationType = "KentorAuthServices";
            IdentityProviders = new List<IdentityProvider>();
            Federations = new List<Federation>();
        }

        public string AuthenticationType { get; set; }
        public SPOptions SPOptions { get; set; }
        public IList<IdentityProvider> IdentityProviders { get; private set; }
        public IList<Federation> Federations { get; private set; }
    }
}
