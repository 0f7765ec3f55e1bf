/*
 * Holds proxy settings under root ConfigProxyVO: address, port as text, credentials, domain, and
 * flags for using a proxy and for authenticating.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigProxyVO")]
    public class ParametersProxyXmlConfigVO
    {
        #region - Propriedades da classe -

        public string Address { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public bool UsesProxyServer { get; set; }

        public bool UsesProxyAutentication { get; set; }


        #endregion

        #region - Construtores -

        /// <summary>
        /// All strings start empty and both flags false, so a fresh instance describes no proxy and
        /// no field is null.
        /// </summary>
        public ParametersProxyXmlConfigVO()
        {
            this.UsesProxyAutentication = false;
            this.UsesProxyServer = false;
            this.Domain = string.Empty;
            this.Password = string.Empty;
            this.UserName = string.Empty;
            this.Port = string.Empty;
            this.Address = string.Empty;
        } 
        #endregion
    }
}
