using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace JalvaTec.eForms.eColdWeb.Models
{
    /// <summary>
    /// Login form: user name and password are required; AuthenticationId is the sign-in source
    /// chosen from AuthenticationList (0 = local user).
    /// </summary>
    public class LoginModel
    {
        [Required]
        public string UserName { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        public long AuthenticationId { get; set; }
        public SelectList AuthenticationList { get; set; }
    }

    /// <summary>The user and token an Okta sign-in hands over as JSON.</summary>
    public class AuthenticationOktaModel
    {
        public string User { get; set; }
        public string Token { get; set; }
    }

    public class ChangePasswordModel
    {
        [Required]
        [DataType(DataType.Password)]
        public string NewPassword { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Compare("NewPassword")]
        public string ConfirmPassword { get; set; }

        public string ErrorMessage { get; set; }
    }
}
