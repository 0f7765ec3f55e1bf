/*
 * Grid row for the user list: Id, IdEncrypted, and Name labelled "Nome".
 */
using Telerik.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{public class UserManagerGridModel
  {
    public long Id { get; set; }

    public string IdEncrypted { get; set; }
     
    [Display(Name = "Nome")]
    public string Name { get; set; }
  }
}
