/*
 * Portuguese message texts for processing errors, most of them named like MessageCodeEnum members,
 * plus a valid-license message. Because they are const, their values are compiled into every
 * calling assembly, so a changed text only takes effect once those assemblies are rebuilt.
 */
namespace JalvaTec.License.VO
{
  public static class LogMessage
  {
    public const string UnknownError = "Erro desconhecido no processamento.";
    public const string LicenseNotFound = "Não foi possível encontrar a licença.";
    public const string LicenseExpired = "Licença solicitada encontra-se expirada.";
    public const string LicenseAlreadyActive = "Licença solicitada já encontra-se ativada.";
    public const string LicensePendigOrCancelled = "Licença solicitada encontra-se cancelada ou pendente.";
    public const string InvalidToken = "Token usado na solicitação não é valido.";
    public const string EnterpriseNotFound = "Não foi encontrado no banco a empresa com o CNPJ da Licença";

    #region [ Messages from License VO ]
    public const string ValidLicense = "Licença Válida";
    #endregion
  }
}
