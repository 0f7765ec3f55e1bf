/*
 * Holds one authentication setting: its id, name, kind, the address to authenticate against and
 * the AD domain.
 */
namespace JalvaTec.eForms.VO.Authentication
{
    public class AuthenticationVO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public AuthenticationKind Kind { get; set; }
        public string AuthenticationUrl { get; set; }
        public string AdDomain { get; set; }
    }



}
