namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSFooterCommand" />
    /// </summary>
    internal class NFeDetImpostogIBSCBSgCBSFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="vCBS"/>
        /// Valor da CBS devida na venda para o Consumidor Final
        /// </summary>
        private static readonly int vCBS = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSFooterCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSFooterCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // This command opens no tag. It finishes the group that
            // NFeDetImpostogIBSCBSgCBSCommand opened.
            using (StringReader dataReader = new StringReader(Data))
            {
                // vCBS is read from index two, which suggests this line has a different layout
                // from the opening gCBS line.
                string[] fields = dataReader.ReadLine().Split(Separator);
                try
                {
                    // vCBS is optional, so a short footer line still closes the group without it.
                    AddOptionalTag("vCBS", fields, vCBS, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors are filed under the gCBS group, the same as the command that opens
                    // it.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBS, "<gCBS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBS, "<gCBS>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The finally block always closes gCBS, which balances the opening tag written
                    // by the gCBS command.
                    sb.Append("</gCBS>");
                }
            }
        }
    }
}
