/*
 * Marks a document as outgoing (0) or incoming (1). StatisticsVO.DocumentType uses this enum.
 */
namespace JalvaTec.License.VO.Enum
{
  public enum DocumentTypeEnum
  {
    Out = 0,

    In = 1
  }
}
