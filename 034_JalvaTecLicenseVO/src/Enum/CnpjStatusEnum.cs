using System.ComponentModel;

namespace JalvaTec.License.VO.Enum
{
  /// <summary>
  /// Values are explicit from 0, so reordering members must keep their numbers.
  /// The one result of ILicense.ValidateCnpj: ValidCNPJ alone accepts; every other value, the
  /// exception value 1 included, is a refusal.
  /// </summary>
  public enum CnpjStatusEnum
  {
    [Description("Licença expirada")]
    ExpiredLicense = 0,

    [Description("Produto não cadastrado")]
    ProductNotRegistered = 1,

    /// <summary>
    /// CNPJ não registrado na licença
    /// </summary>
    [Description("CNPJ não cadastrado")]
    NotRegisteredCNPJ = 2,

    /// <summary>
    /// CNPJ Validado
    /// </summary>
    [Description("CNPJ válido")]
    ValidCNPJ = 3,

    [Description("Tempo limite atingido")]
    SendStatisticExpired = 4
  }
}
