/*
 * Splits the IS element across three commands that append to the same StringBuilder in sequence.
 * The header opens IS and writes CSTIS and cClassTribIS. The middle writes vBCIS, pIS and
 * optionally adRemIS, with no tags of its own. The footer writes an optional vIS and closes IS.
 * Only the footer closes the element, so the header and middle leave IS open even when they fail,
 * and the footer must follow them. Each command reads the first line of its own Data and reports
 * errors to Engine.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoISHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int CSTIS = 1;
        private static readonly int cClassTribIS = 2;

        public NFeDetImpostoISHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<IS>");

                // As in the other commands, only the first line is used and Split runs before try.
                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    // CST do Imposto Seletivo 
                    AddTag("CSTIS", value[CSTIS], sb, NotaDetImpostoIS, "<IS>");
                    // Código de Classificação Tributária do IS
                    AddTag("cClassTribIS", value[cClassTribIS], sb, NotaDetImpostoIS, "<IS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIS, "<IS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIS, "<IS>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }

    /// <summary>
    /// Its errors are tagged NotaDetImpostoISAliq, unlike the header and footer, which use
    /// NotaDetImpostoIS.
    /// </summary>
    public class NFeDetImpostoISMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vBCIS = 1;
        private static readonly int pIS = 2;
        private static readonly int adRemIS = 3;

        public NFeDetImpostoISMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    // Base de Cálculo do Imposto Seletivo 
                    AddTag("vBCIS", value[vBCIS], sb, NotaDetImpostoISAliq, "<IS>");
                    // Alíquota do Imposto Seletivo 
                    AddTag("pIS", value[pIS], sb, NotaDetImpostoISAliq, "<IS>");

                    // This overload takes the whole array and the index, so the column is not
                    // accessed at this call site, unlike vBCIS and pIS.
                    AddOptionalTag("adRemIS", value, adRemIS, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoISAliq, "<IS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoISAliq, "<IS>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }

    public class NFeDetImpostoISFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column 4 of the footer's own record; columns 1 to 3 are not read.
        /// </summary>
        private static readonly int vIS = 4;

        public NFeDetImpostoISFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var line = reader.ReadLine();

                // Empty Data gives a null line; the tag write is skipped, but IS is still closed
                // below.
                if (line != null)
                {
                    var value = line.Split(Separator);

                    try
                    {
                        // Valor do Imposto Seletivo 
                        AddOptionalTag("vIS", value, vIS, sb);
                    }
                    catch (IndexOutOfRangeException ex)
                    {
                        Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIS, "<IS>", "", "Faltou campos necessários", ex.Message));
                    }
                    catch (Exception ex)
                    {
                        Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIS, "<IS>", "", "Erro não identificado", ex.Message));
                    }
                }

                // Sits outside both the if and the try, so the closing tag is appended whenever
                // Execute gets this far, including after a recorded error.
                sb.Append("</IS>");
            }
        }
    }
}
