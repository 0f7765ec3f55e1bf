namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgIBSMungDevTribCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgIBSMungDevTribCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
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
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgIBSMungDevTribCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgIBSMungDevTribCommand(string data) : base(data)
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
                // The opening tag is written before parsing. This command shares the gDevTrib
                // element name with its CBS counterpart.
                sb.Append("<gDevTrib>");
                // vDevTrib is at index one and pDevTrib at index two.
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // The required vDevTrib is written before the optional pDevTrib, the field
                    // order on the line. A line with fewer than two fields fails here.
                    AddTag("vDevTrib", fields[vDevTrib], sb, NotaDetImpostogIBSCBSgIBSMungDevTrib, "<gDevTrib>");
                    AddOptionalTag("pDevTrib", fields, pDevTrib, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A missing field is recorded with the line number under the municipal IBS
                    // return group.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSMungDevTrib, "<gDevTrib>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSMungDevTrib, "<gDevTrib>", "", "Erro não identificado", ex.Message));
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
