/*
 * Base type for input connections. It adds nothing to ConnectionVO, and its constructor is empty.
 */
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.Core.Model.Template.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection
{    
    public class InputConnectionVO : ConnectionVO
    {

        public InputConnectionVO()
        {
            
        }
    }   

}
