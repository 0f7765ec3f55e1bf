/*
 * Writes the documento element. The header and footer commands emit only the opening and closing
 * documento tags and ignore their data. The formulario, campo and codigobarra commands read fields
 * from a separated record line and append child tags. Field 0 of each record is not read by these
 * commands. Field errors are reported to Engine with a record constant and tag name instead of
 * propagating, so a bad line leaves a gap in the XML while conversion continues.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDocumentoCamposCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public CTeDocumentoCamposCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var array = Data.Split(Separator);
            try
            {
                // Both the tag name and its value come from the line. For fields [code, "nome",
                // "valor"], this emits a nome element holding valor, so the element name depends
                // entirely on the input.
                AddTag(array[nType], array[nValue], sb, DocumentoDados, "<campo>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Erro não identificado", e.Message));
            }
        }
    }

    public class CTeDocumentoCodigoBarraCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int nField = 1;
        private static readonly int nValue = 2;
        private static readonly int nType = 3;

        public CTeDocumentoCodigoBarraCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
           
            var array = Data.Split(Separator);
            try
            {
                // The opening tag is written before the fields are read; on a short line the
                // error is logged and codigobarra is still closed in the finally block.
                sb.Append("<codigobarra>");
                // The tags are written in the order campo, codigo, tipo, taken from fields 1, 2
                // and 3. If field 3 is missing, campo and codigo are already written when the
                // exception is caught.
                AddTag("campo", array[nField], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("codigo", array[nValue], sb, DocumentoCodigoBarra, "<codigobarra>");
                AddTag("tipo", array[nType], sb, DocumentoCodigoBarra, "<codigobarra>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoCodigoBarra, "<codigobarra>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</codigobarra>");
            }

        }
    }

    public class CTeDocumentoFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDocumentoFooterCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
           // Emits only the closing tag; the matching opening tag comes from
           // CTeDocumentoHeaderCommand.
           sb.Append("</documento>");
        }
    }

    public class CTeDocumentoFormularioCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {

        public CTeDocumentoFormularioCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var array = Data.Split(Separator);

            try
            {
                // The formulario value is field 1 of the line, read by a literal index rather than
                // a named field.
                AddTag("formulario", array[1], sb, DocumentoFormulario, "<documento>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "", "Erro não identificado", e.Message));
            }
        }
    }

    public class CTeDocumentoHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDocumentoHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Data is ignored; the only effect of this command is to open documento.
            sb.Append("<documento>");
        }
    }
}
