
namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// (no implementation in the repository)
    /// </summary>
    public interface IB2BHelperCTe
    {
    }
}
