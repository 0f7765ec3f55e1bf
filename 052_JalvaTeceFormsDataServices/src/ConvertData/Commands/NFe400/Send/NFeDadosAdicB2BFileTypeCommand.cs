/*
 * Instead of appending, edits output already in sb: it adds a FileType attribute to the last B2B
 * opening tag written there. For this to work, a B2B command (plain <B2B> or with attributes) must
 * run first. A blank field 1 leaves sb unchanged. Errors, including the case where no B2B opening
 * tag exists, are reported under DadosAdicB2BFileType with "<B2B>".
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.Security;
    using System.Text;

    public class NFeDadosAdicB2BFileTypeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based position of the file type in the split Data.
        /// </summary>
        private static readonly int _fileType = 1;

        public NFeDadosAdicB2BFileTypeCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            var lineData = Data.Split(Separator);

            try
            {
                // Empty, null or whitespace-only values skip the edit entirely.
                if (!string.IsNullOrWhiteSpace(lineData[_fileType]))
                {
                    // Copies the whole builder, so the cost grows with everything written so far.
                    var xml = sb.ToString();
                    var xmlBackup = string.Empty;
                    var xmlChanged = string.Empty;
                    // Escaped so that a quote or < in the value cannot break the attribute.
                    var fileType = SecurityElement.Escape(lineData[_fileType]);

                    // Contains checks the whole text, but LastIndexOf cuts from the last plain
                    // tag. With xml ending "<B2B>t</B2B>" and fileType x, the tail becomes "<B2B
                    // FileType=\"x\">t</B2B>".
                    if (xml.Contains("<B2B>"))
                    {
                        xmlBackup = xml.Substring(xml.LastIndexOf("<B2B>"));
                        xmlChanged = xmlBackup.Replace("<B2B>", $"<B2B FileType=\"{fileType}\">");
                    }
                    else
                    {
                        // If no "<B2B " exists either, LastIndexOf gives -1, Substring throws
                        // ArgumentOutOfRangeException, and the generic handler records "Erro não
                        // identificado".
                        xmlBackup = xml.Substring(xml.LastIndexOf("<B2B "));
                        // FileType is placed ahead of any attributes already on the tag, keeping
                        // the trailing space as the separator.
                        xmlChanged = xmlBackup.Replace("<B2B ", $"<B2B FileType=\"{ fileType}\" ");
                    }
                   
                    // StringBuilder.Replace swaps every occurrence of the tail text; because the
                    // tail starts at the last tag, it normally matches only at the end.
                    sb.Replace(xmlBackup,xmlChanged);

                }
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      DadosAdicB2BFileType,
                                                      "<B2B>",
                                                      "",
                                                      "Faltou campos necessários",
                                                      ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      DadosAdicB2BFileType,
                                                      "<B2B>",
                                                      "",
                                                      "Erro não identificado",
                                                      ex.Message));
            }



        }
    }
}
