namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgIBSMunCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgIBSMunCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="pIBSMun"/>
        /// Alíquota do IBS Municipal
        /// </summary>
        private static readonly int pIBSMun = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgIBSMunCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgIBSMunCommand(string data) : base(data)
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
                // gIBSMun is opened here and left open. NFeDetImpostogIBSCBSgIBSMunFooterCommand
                // closes it, so nested groups can be written in between.
                sb.Append("<gIBSMun>");
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // pIBSMun is required. A line with only the record identifier raises an index
                    // error.
                    AddTag("pIBSMun", fields[pIBSMun], sb, NotaDetImpostogIBSCBSgIBSMun, "<gIBSMun>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // With no finally block, an error here leaves the element open until the
                    // footer command runs.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSMun, "<gIBSMun>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSMun, "<gIBSMun>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
