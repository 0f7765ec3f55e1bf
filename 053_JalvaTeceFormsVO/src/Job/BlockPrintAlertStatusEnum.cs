/*
 * Alert states for print blocking, with None as 0 and each sent alert given its own value.
 */
namespace JalvaTec.eForms.VO.Job
{
    public enum BlockPrintAlertStatusEnum
    {
        None = 0,
        PrintBlockAlertSent = 1,
        ComunicationOnlineAlertSent = 2
    }
}
