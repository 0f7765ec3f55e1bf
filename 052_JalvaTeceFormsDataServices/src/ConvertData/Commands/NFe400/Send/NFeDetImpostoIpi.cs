/*
 * Converts IPI records into XML through five commands that share the AbstractTransformToXmlNFe400
 * helpers and the caller's StringBuilder. The header command opens IPI and writes its leading tags
 * but never closes it. The footer command only appends the closing tag, so a header must be
 * followed by a footer for the output to be balanced. The IPINT command and the two IPITrib
 * commands each write a complete child element, which lands inside IPI when run between header and
 * footer. Each command reads only the first line of its own Data and passes field errors to Engine
 * as TransformError entries rather than throwing them.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIpiHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions in the header record; column 0 is never read.
        /// </summary>
        private static readonly int clEnq = 1;
        private static readonly int CNPJProd = 2;
        private static readonly int cSelo = 3;
        private static readonly int qSelo = 4;
        private static readonly int cEnq = 5;

        public NFeDetImpostoIpiHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// There is no finally here, so IPI stays open even on error; only the footer supplies the
        /// closing tag.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<IPI>");

                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    // Each optional tag is still indexed here, so clEnq through qSelo must exist
                    // as columns in the record, or the IndexOutOfRangeException also skips cEnq.
                    AddOptionalTag("clEnq", value[clEnq], sb);
                    AddOptionalTag("CNPJProd", value[CNPJProd], sb);
                    AddOptionalTag("cSelo", value[cSelo], sb);
                    AddOptionalTag("qSelo", value[qSelo], sb);
                    // cEnq is the only required tag and is written last, so it needs a record of
                    // at least six columns.
                    AddTag("cEnq", value[cEnq], sb, NotaDetImpostoIPI, "<IPI>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPI, "<IPI>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPI, "<IPI>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }

    /// <summary>
    /// Execute never reads Data and only appends the closing IPI tag.
    /// </summary>
    public class NFeDetImpostoIpiFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIpiFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</IPI>");
        }
    }

    /// <summary>
    /// Writes IPINT with CST from column 1; the finally closes the element whether or not CST was
    /// present.
    /// </summary>
    public class NFeDetImpostoIpiIpiNtCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;

        public NFeDetImpostoIpiIpiNtCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Abre a tag 
                sb.Append("<IPINT>");

                var line = reader.ReadLine();
                // Split precedes try, so a null first line leaves IPINT open and the exception
                // propagates out of Execute.
                var value = line.Split(Separator);

                try
                {
                    AddTag("CST", value[CST], sb, NotaDetImpostoIPINT, "<IPINT>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPINT, "<IPINT>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPINT, "<IPINT>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // Fecha a tag 
                    sb.Append("</IPINT>");
                }
            }
        }
    }

    /// <summary>
    /// Writes an IPITrib element with CST, vBC, pIPI and vIPI from columns 1 to 4, reporting errors
    /// under NotaDetImpostoIPITribA.
    /// </summary>
    public class NFeDetImpostoIpiIpiTribACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pIPI = 3;
        private static readonly int vIPI = 4;
        
        public NFeDetImpostoIpiIpiTribACommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Abre a tag 
                sb.Append("<IPITrib>");

                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    AddTag("CST", value[CST], sb, NotaDetImpostoIPITribA, "<IPITrib>");
                    AddTag("vBC", value[vBC], sb, NotaDetImpostoIPITribA, "<IPITrib>");
                    AddTag("pIPI", value[pIPI], sb, NotaDetImpostoIPITribA, "<IPITrib>");
                    AddTag("vIPI", value[vIPI], sb, NotaDetImpostoIPITribA, "<IPITrib>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A record shorter than five columns ends here, after the tags before the
                    // missing column were written.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPITribA, "<IPITrib>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPITribA, "<IPITrib>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // Fecha a tag 
                    sb.Append("</IPITrib>");
                }
            }
        }
    }

    /// <summary>
    /// Emits the same IPITrib element name as the A variant, but with qUnid and vUnid from columns
    /// 2 and 3 in place of vBC and pIPI. Its errors carry NotaDetImpostoIPITribB.
    /// </summary>
    public class NFeDetImpostoIpiIpiTribBCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int qUnid = 2;
        private static readonly int vUnid = 3;
        private static readonly int vIPI = 4;

        public NFeDetImpostoIpiIpiTribBCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Abre a tag 
                sb.Append("<IPITrib>");

                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    AddTag("CST", value[CST], sb, NotaDetImpostoIPITribB, "<IPITrib>");
                    AddTag("qUnid", value[qUnid], sb, NotaDetImpostoIPITribB, "<IPITrib>");
                    AddTag("vUnid", value[vUnid], sb, NotaDetImpostoIPITribB, "<IPITrib>");
                    AddTag("vIPI", value[vIPI], sb, NotaDetImpostoIPITribB, "<IPITrib>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPITribB, "<IPITrib>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    // Any other failure raised by AddTag is recorded with the unidentified-error
                    // message, and the finally still closes the element.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPITribB, "<IPITrib>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // Fecha a tag 
                    sb.Append("</IPITrib>");
                }
            }
        }
    }
}
