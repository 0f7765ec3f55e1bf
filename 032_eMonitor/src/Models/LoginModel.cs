/*
 * Holds the sign-in form: user name, password, and the chosen authentication source with its
 * option list.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using eMonitor.App_GlobalResources;

namespace eMonitor.Models
{
    public class LoginModel
    {
        [Display(Name = "LoginUserName", ResourceType = typeof(Language))]
        [Required(ErrorMessageResourceName = "ErrorMessageRequired", ErrorMessageResourceType = typeof(Language))]
        public string UserName { get; set; }

        /// <summary>
        /// DataType.Password makes MVC editor templates render a masked password input, and both
        /// fields are Required with a localized message.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "LoginPassword", ResourceType = typeof(Language))]
        [Required(ErrorMessageResourceName = "ErrorMessageRequired", ErrorMessageResourceType = typeof(Language))]
        public string Password { get; set; }

        /// <summary>
        /// Not required, and as a long it stays 0 when nothing is chosen.
        /// </summary>
        [Display(Name = "AuthenticationIn", ResourceType = typeof(Language))]
        public long AuthenticationId { get; set; }
        public SelectList AuthenticationList { get; set; }
    }
}
