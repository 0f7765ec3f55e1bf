namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand" />
    /// </summary>
    internal class NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="tpALCZFMCBS"/>
        /// Tipo de Benefício Fiscal caso o item da NFe esteja amparado por fiscal
        /// </summary>
        private static readonly int tpALCZFMCBS = 1;
        /// <summary>
        /// The index for <see cref="nProcSuframa"/>
        /// Número do processo relativo ao ato concessório de Suframa do adquirente
        /// </summary>
        private static readonly int nProcSuframa = 2;
        /// <summary>
        /// The index for <see cref="pAliqEfetRegCBS"/>
        /// Informar a Alíquota Efetiva de CBS no Regime ALCF ZFM
        /// </summary>
        private static readonly int pAliqEfetRegCBS = 3;
        /// <summary>
        /// The index for <see cref="vTribRegCBS"/>
        /// Informar o valor de CBS no Regime ALCF ZFM
        /// </summary>
        private static readonly int vTribRegCBS = 4;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is read.
            using (StringReader dataReader = new StringReader(Data))
            {
                // The opening tag is written before the fields are validated.
                sb.Append("<gALCZFMCBS>");
                // The record identifier is at index zero. The four values start at index one.
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // tpALCZFMCBS is required and is written first.
                    AddTag("tpALCZFMCBS", fields[tpALCZFMCBS], sb, NFeDetImpostogIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>");
                    // nProcSuframa is optional, but it sits between two required fields, so an
                    // empty value still needs its own separator to keep the later indexes aligned.
                    AddOptionalTag("nProcSuframa", fields, nProcSuframa, sb);
                    // The required rate and value come last. A line with fewer than five fields
                    // fails here, after the earlier tags have already been written.
                    AddTag("pAliqEfetRegCBS", fields[pAliqEfetRegCBS], sb, NFeDetImpostogIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>");
                    AddTag("vTribRegCBS", fields[vTribRegCBS], sb, NFeDetImpostogIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // This constant's name starts with NFe rather than Nota, unlike the other
                    // commands, but it is used the same way to identify the group in errors.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NFeDetImpostogIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NFeDetImpostogIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The closing tag is written in every case.
                    sb.Append("</gALCZFMCBS>");
                }
            }
        }
    }
}
