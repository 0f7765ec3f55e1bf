/*
 * Settings class filled from the AuthenticationSettings configuration section by deserialization.
 */
namespace JallaTec.Infra.Settings.Entities
{
    public class AuthenticationSettings
    {
        public int TokenExpiration { get; set; }
    }
}
