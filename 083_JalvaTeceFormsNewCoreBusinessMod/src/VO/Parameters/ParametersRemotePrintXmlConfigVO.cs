/*
 * Holds remote printing settings under root ConfigRemotePrintVO: an enable flag, working, package
 * base and package generation paths, and a first and a second server URL. Every string starts
 * null.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigRemotePrintVO")]
    public class ParametersRemotePrintXmlConfigVO
    {
        #region - Propriedades da classe -

        public bool UseRemotePrint { get; set; }

        public string WorkingPath { get; set; }
        
        public string PackageBasePath { get; set; }
        
        public string PackageGenPath { get; set; }
        
        public string RemotePrintServerUrl { get; set; }

        public string RemotePrintServerSecondUrl { get; set; }
        #endregion
    }
}
