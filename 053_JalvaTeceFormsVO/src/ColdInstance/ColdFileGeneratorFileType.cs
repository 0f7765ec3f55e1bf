namespace JalvaTec.eForms.VO.ColdInstance
{
    public enum ColdFileGeneratorFileType
    {
        /// <summary>
        /// Implicit values 0..5; appending is safe, inserting shifts the numbers of later members.
        /// </summary>
        XML, PDF, Outros, XMLSmallRequests, PDFSmallRequests, Report, Entry,
        // the report by access key for small requests (066's Cold file generator dialog); its value is not known from the code
        ReportByAccessKeySmall
    }
}
