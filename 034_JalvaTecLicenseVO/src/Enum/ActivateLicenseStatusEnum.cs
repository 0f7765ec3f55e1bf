/*
 * Status codes for loading and activating a license on a workstation, each with a Portuguese
 * Description attribute for display. The values run from 0 to 17 with no gaps. Only 0 (loaded) and
 * 1 (active) are not errors or refusals. The others cover decryption, deserialization, database
 * storage, crosstalk creation, web-service calls, the license state reported back, and proxy
 * lookup.
 */
using System.ComponentModel;

namespace JalvaTec.License.VO.Enum
{
  /// <summary>
  /// Status quanto a ativação da licença na estação
  /// </summary>
  public enum ActivateLicenseStatusEnum
  {
    /// <summary>
    /// Licença carregada
    /// </summary>
    [Description("Licença Carregada")]
    LicenseLoad = 0,

    [Description("Licença Ativa")]
    LicenseActivate = 1,

    [Description("Erro ao decriptar a licença")]
    LicenseErrorDecrypt = 2,

    [Description("Erro ao descerializar a licença")]
    LicenseErrorDeserialize = 3,

    [Description("Licença já consta na base de dados")]
    LicenseAlreadyInDataBase = 4,

    [Description("Erro ao salvar a licença na base de dados")]
    LicenseErrorSavingInDataBase = 5,

    [Description("Erro ao carregar a licença")]
    LicenseErrorOnLoad = 6,

    [Description("Erro ao ativar a licença")]
    LicenseErrorOnActivate = 7,

    [Description("Licença não encontrada em memória")]
    LicenseNotFoundInMemory = 8,

    [Description("Licença sem produtos")]
    LicenseWithoutProducts = 9,

    [Description("Erro ao criar o crosstalk")]
    LicenseErrorCreatingCrosstalk = 10,

    [Description("Erro ao invocar o Web Service")]
    LicenseErrorInvokingWebService = 11,

    [Description("Licença não foi ativada")]
    LicenseNotActivate = 12,

    [Description("Licença pendente ou cancelada")]
    LicensePendingOrCancelled = 13,

    [Description("Licença já esta ativa")]
    LicenseAlreadyActive = 14,

    [Description("Licença expirada")]
    LicenseExpired = 15,

    [Description("Licença não encontrada")]
    LicenseNotFound = 16,

    /// <summary>
    /// This is the highest value, 17. Because every member is numbered explicitly, moving members
    /// around in the source does not change their values.
    /// </summary>
    [Description("Erro ao obter a configuração proxy na base de dados")]
    LicenseErrorProxyNotFound = 17
  }
}
