namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// Why a document's metadata fails the Cold table's layout (ColdMetadataValidateDetailVO.Kind).
    /// </summary>
    public enum MetadataError
    {
        None,
        FieldIsMandatory,
        LayoutNotFound,
        MandatoryFieldWhitoutValue,
        UnexpectedError
    }
}
