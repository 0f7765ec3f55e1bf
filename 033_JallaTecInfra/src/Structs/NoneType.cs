namespace JallaTec.Infra.Structs
{
    /// <summary>
    /// Type of Helpers.None: converts to the empty Option of any type.
    /// </summary>
    public struct NoneType
    {
    }
}
