/*
 * Form model for uploading a certificate. Only Password is validated, and AllowEmptyStrings =
 * false makes Required reject an empty or whitespace-only password.
 */
using System.ComponentModel.DataAnnotations;
using eMonitor.App_GlobalResources;

namespace eMonitor.Models
{
  public class CertificatesUploadModel
  {
      public CertificatesUploadModel() { }

      /// <summary>
      /// Has no validation or display attributes; it is bound as posted.
      /// </summary>
      public long DocumentId { get; set; }

      [Display(ResourceType = typeof(Language), Name = "CertificateName")]
      public string CertificateName { get; set; }

      public string CNPJ { get; set; }

      [Display(ResourceType = typeof(Language), Name = "CertificateFilePath")]
      public string CertificateFilePath { get; set; }
      
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName = "CertificatePasswordRequired")]
        [Display(ResourceType = typeof(Language), Name = "CertificatePassword")]
        public string Password { get; set; }
    }
}
