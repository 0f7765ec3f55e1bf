/*
 * Lists the authentication kinds a setting can name; Active Directory is its only member.
 */
namespace JalvaTec.eForms.VO.Authentication
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1720:Identifiers should not contain type names", Justification = "<Pending>")]
    public enum AuthenticationKind
    {
        [System.ComponentModel.Description("AD (Active Directory)")]
        ActiveDirectory
    }
}
