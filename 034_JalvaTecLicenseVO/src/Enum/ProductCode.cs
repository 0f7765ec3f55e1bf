/*
 * Licensed product codes with display descriptions. The values are explicit and do not follow
 * source order (MDFe is 5 and CTeEntrada is 6), so reordering members changes no value.
 */
using System.ComponentModel;

namespace JalvaTec.License.VO.Enum
{
  public enum ProductCode
  {
    [Description("NF-e")]
    NFe = 1,

    [Description("NF-e de Entrada")]
    NFeEntrada = 2,

    [Description("NFC-e")]
    NFCe = 3,

    [Description("CT-e")]
    CTe = 4,

    [Description("CT-e de Entrada")]
    CTeEntrada = 6,

    [Description("MDF-e")]
    MDFe = 5,

    [Description("NFS-e")]
    NFSe = 7,

    [Description("NFS-e de Entrada")]
    NFSeEntrada = 8,

    [Description("MDF-e de Entrada")]
    MDFeEntrada = 9
  }
}
