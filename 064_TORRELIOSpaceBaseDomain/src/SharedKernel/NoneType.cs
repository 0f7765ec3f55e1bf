namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    /// <summary>Type of Helpers.None, which converts to the empty Option of any type.</summary>
    public struct NoneType
    {
    }
}
