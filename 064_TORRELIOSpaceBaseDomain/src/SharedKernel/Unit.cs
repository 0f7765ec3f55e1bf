namespace TORRELIO.Space.Base.Domain.SharedKernel
{
    /// <summary>The empty value of an operation that returns nothing but succeeded.</summary>
    public struct Unit
    {
        public static Unit Successful => new Unit();
    }
}
