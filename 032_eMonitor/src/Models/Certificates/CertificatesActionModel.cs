/*
 * Holds the CSS class, label, image class and the controller and action for one certificate-screen
 * action.
 */
using System;
using System.Web;

namespace eMonitor.Models.Certificates
{
    public class CertificatesActionModel
    {
        public string Class { get; set; }
        public string Name { get; set; }
        public string ImagesClass { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
    }
}
