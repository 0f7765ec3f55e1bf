/*
 * Manifestation states with implicit values: Pending 0, Processing 1, Error 2.
 */
namespace JalvaTec.eForms.VO.DFeService
{
    public enum DFeManifestationStatusEnum
    {
        Pending,
        Processing,
        Error
    }
}
