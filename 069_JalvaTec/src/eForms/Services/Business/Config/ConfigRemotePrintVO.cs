/*
 * Holds remote print settings: a switch, working and package paths, and a main and a second server
 * URL.
 */
namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigRemotePrintVO
    {
        public bool UseRemotePrint { get; set; }
        public string WorkingPath { get; set; }
        public string PackageBasePath { get; set; }
        public string PackageGenPath { get; set; }
        public string RemotePrintServerUrl { get; set; }
        public string RemotePrintServerSecondUrl { get; set; }
    }
}
