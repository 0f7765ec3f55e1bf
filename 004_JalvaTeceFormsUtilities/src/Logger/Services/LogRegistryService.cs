/*
 * Reads the PathWorkFolder value from an HKLM subkey chosen by service. One service has its own
 * key path, Tool and FormsService share the Forms subkey, and every other service uses the
 * Connector subkey.
 */
using Microsoft.Win32;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.DomainManager;

namespace JalvaTec.eForms.Utilities.Logger.Services
{
    public class LogRegistryService
    {
        public virtual DomainService DomainService { get; set; }
        public LogRegistryService() {

            this.DomainService = DomainService.Instance;
        }

        public virtual string GetWorkFolderPath(CurrentServiceEnum currentService)
        {
            string workFolder = string.Empty;

            switch (currentService)
            {
                case CurrentServiceEnum.SelderixSellersService:
                    // A missing key or value yields null through the ?. chain rather than an
                    // exception; BuildNewWorkFolderPath treats null as empty.
                    workFolder = Registry.LocalMachine.OpenSubKey(DomainService.VirtualPathSelderix)?.GetValue("PathWorkFolder")?.ToString();
                    break;
                case CurrentServiceEnum.Tool:
                case CurrentServiceEnum.FormsService:
                    workFolder = Registry.LocalMachine.OpenSubKey(DomainService.VirtualPath + "\\Forms")?.GetValue("PathWorkFolder")?.ToString();
                    break;
                default:
                    workFolder = Registry.LocalMachine.OpenSubKey(DomainService.VirtualPath + "\\Connector")?.GetValue("PathWorkFolder")?.ToString();
                    break;
            }

            return workFolder;
        }
    }
}
