namespace JalvaTec.Core.Service
{
    /// <summary>
    /// Marker of the business services a service factory hands out.
    /// </summary>
    public interface IBusinessService
    {
    }
}
