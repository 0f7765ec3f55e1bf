namespace JalvaTec.eForms.Services.Business.MDFeConsultNotClosed
{
    public enum MdfeConsultNotClosedEnum
    {
        /// <summary>
        /// Implicit values: Pending is 0, the default, and Finished is 1.
        /// </summary>
        Pending,
        Finished
    }
}
