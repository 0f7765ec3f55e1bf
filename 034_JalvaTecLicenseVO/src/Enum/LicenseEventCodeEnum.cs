/*
 * Event codes recorded against a license, grouped in numeric bands: 1–6 for activation attempts,
 * 11–13 for statistics emission that was blocked or skipped, and 21–22 for receiving statistics.
 * Each Description holds the Portuguese log text. LicenseServerEventVO stores one of these codes
 * together with a severity.
 */
using System.ComponentModel;

namespace JalvaTec.License.VO.Enum
{
  public enum LicenseEventCodeEnum
  {
    #region [ Event Active License ]

    [Description("Ocorreu um erro ao ativar a Licença.")]
    LicenseActiveError = 1,

    [Description("Realizado tentativa de ativar uma licença inexistente.")]
    LicenseActiveNotFound = 2,

    [Description("Realizado tentativa de ativar uma licença Pendente ou Cancelada.")]
    LicenseActivePendingOrCancelled = 3,

    [Description("Realizado tentativa de ativar uma licença já ativa.")]
    LicenseActiveAlreadyActive = 4,

    /// <summary>
    /// The description refers to a license whose CNPJ differs from the registered one.
    /// </summary>
    [Description("Realizado tentativa de ativar uma licença que contém um CNPJ diferente do registrado.")]
    LicenseActiveEnterpriseNotFound = 5,

    [Description("Realizado tentativa de ativar uma licença já expirada.")]
    LicenseActiveExpired = 6,

    #endregion [ Event Active License ]

    #region [ Event Send Emission ]

    [Description("Bloqueada emissão de estatística por uma licença que não possui Token registrado.")]
    LicenseValidateToken = 11,

    [Description("Bloqueada emissão de estatística por uma licença que tem seu Status Cancelada.")]
    LicenseValidateStatus = 12,

    /// <summary>
    /// Unlike 11 and 12, this code records that validation was skipped rather than that emission
    /// was blocked.
    /// </summary>
    [Description("Ignorada validação do envio de estatistica.")]
    LicenseValidateIgnored = 13,

    #endregion [ Event Send Emission ]

    #region [ Event Send Statistics ]

    [Description("Ocorreu um erro ao receber estatísticas")]
    LicenseStatisticError = 21,

    [Description("Lote de estatística já inserida anteriormente")]
    LicenseStatisticAlreadyInserted = 22

    #endregion [ Event Send Statistics ]
  }
}
