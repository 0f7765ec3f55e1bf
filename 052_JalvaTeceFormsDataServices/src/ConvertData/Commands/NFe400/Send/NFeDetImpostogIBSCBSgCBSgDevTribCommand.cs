namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSgDevTribCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgCBSgDevTribCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="vDevTrib"/>
        /// Informar o valor do Imposto Devolvido
        /// </summary>
        private static readonly int vDevTrib = 1;
        /// <summary>
        /// The index for <see cref="pDevTrib"/>
        /// Informar a alíquota do Imposto Devolvido
        /// (0 a 100)
        /// </summary>
        private static readonly int pDevTrib = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSgDevTribCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSgDevTribCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is converted.
            using (StringReader dataReader = new StringReader(Data))
            {
                // The opening tag is written before parsing.
                sb.Append("<gDevTrib>");
                // vDevTrib is at index one and pDevTrib at index two.
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // The required vDevTrib is written before the optional pDevTrib, the field
                    // order on the line. A line with fewer than two fields fails here.
                    AddTag("vDevTrib", fields[vDevTrib], sb, NotaDetImpostogIBSCBSgCBSgDevTrib, "<gDevTrib>");
                    AddOptionalTag("pDevTrib", fields, pDevTrib, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The missing required field is recorded with the line number.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSgDevTrib, "<gDevTrib>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSgDevTrib, "<gDevTrib>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The closing tag is always appended.
                    sb.Append("</gDevTrib>");
                }
            }
        }
    }
}
