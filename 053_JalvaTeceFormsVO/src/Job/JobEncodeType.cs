namespace JalvaTec.eForms.VO.Job
{
    public enum JobEncodeType
    {
        /// <summary>
        /// Explicit values; this enum gives UTF8 and Default different numbers than EncodingEnum
        /// does.
        /// </summary>
        None = 0,
        UTF8 = 1,
        Default = 2,
        Unicode = 3,
        UTF8NON = 4 // value not known from the code
    }
}
