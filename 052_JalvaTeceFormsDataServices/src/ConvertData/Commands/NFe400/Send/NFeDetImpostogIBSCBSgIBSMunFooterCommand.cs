namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgIBSMunFooterCommand" />
    /// </summary>
    internal class NFeDetImpostogIBSCBSgIBSMunFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="vIBSMun"/>
        /// Valor do IBS Municipal
        /// </summary>
        private static readonly int vIBSMun = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgIBSMunFooterCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgIBSMunFooterCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // This command writes no opening tag. It ends the group that the gIBSMun command
            // opened.
            using (StringReader dataReader = new StringReader(Data))
            {
                // vIBSMun is read from index two of this footer line.
                string[] fields = dataReader.ReadLine().Split(Separator);
                try
                {
                    // vIBSMun is optional, so a short line still closes the group.
                    AddOptionalTag("vIBSMun", fields, vIBSMun, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors are filed under the gIBSMun group.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSMun, "<gIBSMun>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSMun, "<gIBSMun>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The closing tag is always written, which pairs it with the opening tag from
                    // the gIBSMun command.
                    sb.Append("</gIBSMun>");
                }
            }
        }
    }
}
