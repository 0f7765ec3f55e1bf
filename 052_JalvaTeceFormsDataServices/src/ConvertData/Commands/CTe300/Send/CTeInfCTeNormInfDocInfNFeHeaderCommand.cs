/*
 * Opens the infNFe element and fills it from the first line of its input: chave from index 1
 * through AddTag, then PIN and dPrev through the optional overload. The element is left open for
 * the footer command to close.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfNFeHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfDocInfNFeHeaderCommand(string data) : base(data) { }

        /// <summary>
        /// Positions in the split line; index 0 is not read.
        /// </summary>
        private static readonly int chave = 1; // nd1a015	chave
        private static readonly int PIN = 2;   // PIN
        private static readonly int dPrev = 3; // dPrev

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // This is appended inside the try but before any index is read, so the opening
                    // tag is written whenever the line splits.
                    sb.Append("<infNFe>");
                    // INFO (infCTeNorm  : infDoc\infNFe) - chave
                    this.AddTag("chave", fields[chave], sb, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe, "<infNFe>");
                    // PIN and dPrev are optional in value but indexed directly, so a line needs
                    // four fields. With three fields, chave and PIN are written before fields[3]
                    // throws.
                    this.AddOptionalTag("PIN", fields[PIN], sb);
                    this.AddOptionalTag("dPrev", fields[dPrev], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // A short line is recorded here under ConhecimentoInfDocInfNFe, and whatever
                    // tags were already appended stay in the builder.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe, "<infNFe>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe, "<infNFe>", "", "Problema não identificado", e.Message));
                }
            }

        }
    }
}
