namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSgDifCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgCBSgDifCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        /// <summary>
        /// The index for <see cref="pDif"/>
        /// Informar o percentual do diferimento da NT 2025.002
        /// (0 a 100)
        /// </summary>
        private static readonly int pDif = 1;
        /// <summary>
        /// The index for <see cref="vDif"/>
        /// Informar o valor do CBS Diferido
        /// </summary>
        private static readonly int vDif = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSgDifCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSgDifCommand(string data) : base(data)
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
                // The opening tag is written before the fields are checked.
                sb.Append("<gDif>");
                // Field zero is the record identifier. pDif and vDif follow it.
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // Both values are required. A line with two fields writes pDif and then fails
                    // on vDif, leaving a partial group.
                    AddTag("pDif", fields[pDif], sb, NotaDetImpostogIBSCBSgCBSgDif, "<gDif>");
                    AddTag("vDif", fields[vDif], sb, NotaDetImpostogIBSCBSgCBSgDif, "<gDif>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The index error is recorded as missing required fields.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSgDif, "<gDif>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSgDif, "<gDif>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The finally block closes gDif even after an error.
                    sb.Append("</gDif>");
                }
            }
        }
    }
}
