using JalvaTec.eForms.VO.Job;
namespace JalvaTec.Services.Business.TorrelioJob
{
    /// <summary>
    /// Form job type that adds nothing to TorrelioJobVO; every setting comes from the base class.
    /// </summary>
    public class TorrelioFormJobVO : TorrelioJobVO
    {
        public TorrelioFormJobVO()
        {
        }
    }
}
