using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.Email;
using System.Net.Mail;

namespace JalvaTec.eForms.eColdWeb.Classes
{
}
