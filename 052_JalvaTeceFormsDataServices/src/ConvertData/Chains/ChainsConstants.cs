namespace JalvaTec.eForms.DataServices.ConvertData.Chains
{
    /// <summary>
    /// Field patterns, messages, value lists and lengths the verification chains and engines share.
    /// </summary>
    public static partial class ChainsConstants
    {
    }
}
