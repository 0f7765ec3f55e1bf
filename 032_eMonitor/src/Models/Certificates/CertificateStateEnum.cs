/*
 * Certificate expiry states plus All (-1); the numeric values skip 3.
 */
namespace eMonitor.Models.Certificates
{
    public enum CertificateStateEnum
    {
        All = -1,

        WillExpireIn30Days = 1,

        WillExpireIn60Days = 2,

        WillExpireIn90Days = 4,

        Expired = 5
    }
}
