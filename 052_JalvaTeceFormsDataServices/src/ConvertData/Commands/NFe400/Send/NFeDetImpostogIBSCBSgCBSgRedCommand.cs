namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSgRedCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgCBSgRedCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="pRedAliq"/>
        /// Informar o percentual de redução de aliquota da classificação tributária
        /// </summary>
        private static readonly int pRedAliq = 1;
        /// <summary>
        /// The index for <see cref="pAliqEfet"/>
        /// Informar a aliquota efetiva após a redução da aliquota da classificação tributária
        /// </summary>
        private static readonly int pAliqEfet = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSgRedCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSgRedCommand(string data) : base(data)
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
                // The opening tag is written before any field is checked.
                sb.Append("<gRed>");
                // pRedAliq and pAliqEfet are at indexes one and two, after the record identifier.
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // Both percentages are required and are written in index order. A short line
                    // leaves only the tags written so far.
                    AddTag("pRedAliq", fields[pRedAliq], sb, NotaDetImpostogIBSCBSgCBSgRed, "<gRed>");
                    AddTag("pAliqEfet", fields[pAliqEfet], sb, NotaDetImpostogIBSCBSgCBSgRed, "<gRed>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A short line is recorded as missing required fields, together with its line
                    // number.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSgRed, "<gRed>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSgRed, "<gRed>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The closing tag is appended whatever happened in the try block.
                    sb.Append("</gRed>");
                }
            }
        }
    }
}
