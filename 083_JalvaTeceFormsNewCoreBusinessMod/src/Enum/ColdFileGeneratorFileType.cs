/*
 * Output file types: XML is 0 and PDF is 1.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ColdFileGeneratorFileType
    {
        XML = 0,
        PDF = 1
    }
}
