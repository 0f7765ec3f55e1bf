namespace JalvaTec.License.VO
{
  /// <summary>
  /// Constants that contain possible types of processes for identification on CrossTalk.
  /// </summary>
  public static class ProcessCode
  {
    /// <summary>
    /// Process to Send Statistics as their respective Pack
    /// </summary>
    public const int StatisticsSend = 1001;

    /// <summary>
    /// Process to Validate and Confirm Activation
    /// </summary>
    public const int ActivateLicense = 1000;
      
    /// <summary>
    /// Codes identify the process in CrossTalkHeader.ProcessCode. Values must stay stable on both
    /// sides of the exchange.
    /// </summary>
    public const int VerifyProcessExistence = 1002;

    /// <summary>
    /// Process to Send Configuration Package
    /// </summary>
    public const int ConfigPackageSend = 1003;
  }
}
