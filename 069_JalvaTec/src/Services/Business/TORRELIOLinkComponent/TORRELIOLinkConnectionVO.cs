/*
 * Leaf node of the link tree; it adds nothing to the base component.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.Business.TORRELIOLinkComponent
{
    public class TORRELIOLinkConnectionVO : TORRELIOLinkComponentVO
    {
        
    }
}
