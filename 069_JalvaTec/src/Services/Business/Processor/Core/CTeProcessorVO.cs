/*
 * Declares CTeProcessorVO, adding no members to EletronicSendVO.
 */
namespace JalvaTec.Services.Business.Processor.Core
{
    public class CTeProcessorVO : EletronicSendVO
    {
    }
}
