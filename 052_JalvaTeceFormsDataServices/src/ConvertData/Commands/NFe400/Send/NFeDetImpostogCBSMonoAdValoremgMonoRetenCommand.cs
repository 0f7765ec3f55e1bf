namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand" />
    /// </summary>
    public class NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="vBCMonoReten"/>
        /// Base de Cálculo da CBS Monofásica sobre combustíveis retida anteriormente
        /// </summary>
        private static readonly int vBCMonoReten = 1;
        /// <summary>
        /// The index for <see cref="pAliqMonoReten"/>
        /// Alíquota da CBS Monofásica sobre combustíveis retida anteriormente
        /// </summary>
        private static readonly int pAliqMonoReten = 2;

        /// <summary>
        /// The index for <see cref="vCBSMonoReten"/>
        /// Valor da CBS Monofásica sobre combustíveis retida anteriormente
        /// </summary>
        private static readonly int vCBSMonoReten = 3;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // Data is read as a single line, so only the first line of the command's text is
            // converted and anything after it is ignored.
            using (StringReader dataReader = new StringReader(Data))
            {
                // The opening tag is written before parsing, so it is emitted even when the line
                // later proves to be short or malformed.
                sb.Append("<gMonoReten>");
                // This sits outside the try block, so a failure here is not recorded through
                // CreateError and propagates to the caller instead.
                string[] fields = dataReader.ReadLine().Split(Separator);

                // Field zero holds the line's record identifier, so the values start at index one,
                // matching the static indexes above.
                try
                {
                    // All three values are required. A line with fewer than four fields throws on
                    // the first missing index, and any tags already written stay in the output.
                    AddTag("vBCMonoReten", fields[vBCMonoReten], sb, NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>");
                    AddTag("pAliqMonoReten", fields[pAliqMonoReten], sb, NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>");
                    AddTag("vCBSMonoReten", fields[vCBSMonoReten], sb, NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A short line is recorded as missing required fields, together with the line
                    // number and group name, and the conversion then goes on.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The closing tag is written in the finally block, so the element stays
                    // balanced whether or not an error was recorded.
                    sb.Append("</gMonoReten>");
                }
            }
        }
    }
}
