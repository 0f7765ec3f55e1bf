/*
 * Opens a detPag element and fills it from one separated data line, leaving the element open for
 * NFeDetPagFooterCommand to close. Columns are read at the fixed indices below, and column zero is
 * never read here. The required tags, tPag and vPag, are indexed directly. Optional tags are
 * passed as the array plus an index. The CNPJPag/UFPag pair goes through a group helper. Any
 * exception becomes an engine error instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetPagHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetPagHeaderCommand(string data) : base(data)
        {

        }

        /// <summary>
        /// Column positions in the split line. Tags are not written in column order: indPag, which
        /// is column 3, is written first.
        /// </summary>
        private static readonly int tPag = 1;
        private static readonly int vPag = 2;
        private static readonly int indPag = 3;
        private static readonly int xPag = 4;
        private static readonly int dPag = 5;
        private static readonly int CNPJPag = 6;
        private static readonly int UFPag = 7;

        public void Execute(StringBuilder sb)
        {
            // Appended before parsing, so the opening tag exists even when a later step fails.
            sb.Append("<detPag>");

            var columns = Data.Split(Separator);

            try
            {
                AddOptionalTag("indPag", columns, indPag, sb);
                AddTag("tPag", columns[tPag], sb, NotaDetPag, "<detPag>");
                AddOptionalTag("xPag", columns, xPag, sb);
                AddTag("vPag", columns[vPag], sb, NotaDetPag, "<detPag>");
                AddOptionalTag("dPag", columns, dPag, sb);

                AddOptionalMandatoryTagGroup(sb, NotaPag, "<detPag>",
                    new Tag("CNPJPag", columns, CNPJPag, false),
                    new Tag("UFPag", columns, UFPag, false)
                );
            }
            catch (System.IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaDetPag,
                    "<detPag>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            }
            catch (System.Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaDetPag,
                    "<detPag>",
                    "",
                    "Erro não identificado",
                    e.Message
                 ));
            }
        }
    }
}
