namespace JalvaTec.License.VO.Enum
{
  /// <summary>
  /// Process codes of the CrossTalk header, as enum values of the ProcessCode constants.
  /// </summary>
  public enum ProcessCodeEnum
  {
    ActivateLicense = ProcessCode.ActivateLicense,

    StatisticsSend = ProcessCode.StatisticsSend,

    VerifyProcessExistence = ProcessCode.VerifyProcessExistence,

    ConfigPackageSend = ProcessCode.ConfigPackageSend
  }

  /// <summary>
  /// Message type of the CrossTalk header; every licence message is of type 100.
  /// </summary>
  public enum MessageTypeEnum
  {
    License = 100
  }

  /// <summary>
  /// Exchange pattern of the CrossTalk header; the station always sends requests (1).
  /// </summary>
  public enum ExchangePatternEnum
  {
    Request = 1
  }
}
