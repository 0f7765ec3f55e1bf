using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Business.TorrelioJob
{
    /// <summary>
    /// Adds no members of its own; only the distinct type sets it apart from TorrelioJobVO.
    /// </summary>
    public class TorrelioFPSJobVO : TorrelioJobVO
    {
        public TorrelioFPSJobVO():base()
        {
            

        }
    }

    

}
