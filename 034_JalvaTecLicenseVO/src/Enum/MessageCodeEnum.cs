/*
 * Response codes in which 100 means success and 101–106 and 110 are errors. Most of the error
 * names also appear as LogMessage constants.
 */
namespace JalvaTec.License.VO.Enum
{
  public enum MessageCodeEnum
  {
    Sucess = 100,

    #region [ Errors ]

    UnknownError = 101,

    LicensePendingOrCancelled = 102,

    LicenseAlreadyActive = 103,

    LicenseExpired = 104,

    LicenseNotFound = 105,

    EnterpriseNotFound = 106,

    InvalidToken = 110

    #endregion [ Errors ]
  }
}
