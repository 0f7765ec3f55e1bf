/*
 * Server-side license states, numbered from 1: opened, active and canceled.
 */
using System.ComponentModel;

namespace JalvaTec.License.VO.Enum
{
  public enum LicenseServerStatusEnum
  {
    [Description("Aberta")]
    opened = 1,

    [Description("Ativa")]
    active = 2,

    [Description("Cancelada")]
    canceled = 3
  }
}
