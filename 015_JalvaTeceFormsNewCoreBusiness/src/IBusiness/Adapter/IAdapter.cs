
namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter
{
    /// <summary>
    /// (no implementation in the repository)
    /// </summary>
    public interface IAdapter
    {
    }
}
