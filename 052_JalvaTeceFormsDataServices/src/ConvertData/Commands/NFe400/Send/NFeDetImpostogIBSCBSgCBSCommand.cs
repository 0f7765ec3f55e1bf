namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgCBSCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="pCBS"/>
        /// Alíquota da CBS
        /// </summary>
        private static readonly int pCBS = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is read as this group's record.
            using (StringReader dataReader = new StringReader(Data))
            {
                // The group is opened here but never closed in this command. The footer command
                // appends the closing tag after writing vCBS, so the two must run in that order.
                sb.Append("<gCBS>");
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // pCBS is required. A line with only the record identifier raises an index
                    // error, which is recorded as missing fields.
                    AddTag("pCBS", fields[pCBS], sb, NotaDetImpostogIBSCBSgCBS, "<gCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Because there is no finally block, an error here leaves gCBS open until the
                    // footer command runs.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBS, "<gCBS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBS, "<gCBS>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
