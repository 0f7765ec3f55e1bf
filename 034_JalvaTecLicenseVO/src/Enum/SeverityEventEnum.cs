/*
 * Event severity, 0 for warning and 1 for error. LicenseServerEventVO uses this enum.
 */
using System.ComponentModel;

namespace JalvaTec.License.VO.Enum
{
  public enum SeverityEventEnum
  {
    [Description("Alerta")]
    warning = 0,

    [Description("Erro")]
    error = 1
  }
}
