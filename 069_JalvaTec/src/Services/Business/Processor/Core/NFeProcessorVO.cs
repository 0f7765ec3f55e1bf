/*
 * Declares NFeProcessorVO, adding no members to EletronicSendVO.
 */
namespace JalvaTec.Services.Business.Processor.Core
{
    public class NFeProcessorVO : EletronicSendVO
    {
    }
}
