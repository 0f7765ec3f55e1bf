/*
 * Group node of the link tree. Its child list starts empty, so a new group never has a null list,
 * and the constructor sets the internal _Childs flag to true.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.TORRELIOLinkComponent
{
    public class TORRELIOLinkGroupVO : TORRELIOLinkComponentVO
    {
        internal bool _Childs;

        public List<TORRELIOLinkComponentVO> TORRELIOLinkComponent { get => _TORRELIOLinkComponent; set => _TORRELIOLinkComponent = value; }
        
        private List<TORRELIOLinkComponentVO> _TORRELIOLinkComponent = new List<TORRELIOLinkComponentVO>();

        public TORRELIOLinkGroupVO() 
        {
            _Childs = true;
        }
    }
}
