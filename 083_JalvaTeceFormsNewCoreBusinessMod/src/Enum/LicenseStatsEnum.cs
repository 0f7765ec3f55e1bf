/*
 * License states; Valid is 0, so an unset field reads as Valid.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    public enum LicenseStatsEnum {
        Valid,
        Expired,
        Absent
    }
}
