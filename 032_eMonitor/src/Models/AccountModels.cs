/*
 * View models for account pages: a user and token pair, and a password-change form whose two
 * password fields are both required and must be equal.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Security;
using eMonitor.App_GlobalResources;

namespace eMonitor.Models
{
    public class AuthenticationOktaModel
    {
        public string User { get; set; }
        public string Token { get; set; }
    }

    public class ChangePasswordModel
    {
        [Required(ErrorMessageResourceType = typeof(Language), ErrorMessageResourceName="ErrorMessageRequired")]
        [DataType(DataType.Password)]
        [Display(ResourceType = typeof(Language), Name = "ChangePasswordNewPassword")]
        public string NewPassword { get; set; }

        [Required(ErrorMessageResourceType = typeof (Language), ErrorMessageResourceName="ErrorMessageRequired")]
        [DataType(DataType.Password)]
        [Display(ResourceType = typeof(Language), Name = "ChangePasswordConfirmPassword")]
        [Compare("NewPassword", ErrorMessageResourceType = typeof (Language),
            ErrorMessageResourceName = "ChangePasswordCompareErrorMessage")]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// This property has no validation attributes, so it never blocks a post.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
