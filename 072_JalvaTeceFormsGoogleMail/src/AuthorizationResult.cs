/*
 * Carries the outcome of an authorization attempt and, when available, the changed token JSON.
 */
namespace JalvaTec.eForms.GoogleMail
{
    public class AuthorizationResult
    {
        public AuthorizationReturnEnum Status { get; set; }
        public string Token { get; set; }
    }

    public enum AuthorizationReturnEnum
    {
        None, Success, Error
    }
}
