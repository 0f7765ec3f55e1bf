/*
 * Identifies an export format by id and name and holds its name settings.
 */
namespace JalvaTec.eForms.VO.ExportFileFormat
{
    public class ExportFileFormatVO
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public ExportFileFormatConfigXmlVO Config { get; set; }
    }
}
