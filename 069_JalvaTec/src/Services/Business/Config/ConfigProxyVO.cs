/*
 * Holds proxy settings, with two flags that switch proxy use and proxy authentication. The
 * constructor turns both off and seeds every string from InitField.iTextOpt instead of leaving
 * them null.
 */
using JalvaTec.eForms.VO.Util;


namespace JalvaTec.Services.Business.Config
{
    public class ConfigProxyVO
    {
        public string Address { get; set; }
        /// <summary>
        /// The port is kept as a string, so any numeric parsing or range check is left to the code
        /// that uses it.
        /// </summary>
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        public bool UsesProxyServer { get; set; }

        public bool UsesProxyAutentication { get; set; }

        public ConfigProxyVO()
        {
            UsesProxyAutentication = false;
            UsesProxyServer = false;
            Domain = InitField.iTextOpt;
            Password = InitField.iTextOpt;
            UserName = InitField.iTextOpt;
            Port = InitField.iTextOpt;
            Address = InitField.iTextOpt;
        }
    }
}
