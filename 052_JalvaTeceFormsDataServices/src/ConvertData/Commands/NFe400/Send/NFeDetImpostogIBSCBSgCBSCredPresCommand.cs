namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgCBSCredPresCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgCBSCredPresCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// The index for <see cref="pCredPres"/>
        /// Percentual da alíquota de crédito presumido
        /// </summary>
        private static readonly int pCredPres = 1;
        /// <summary>
        /// The index for <see cref="vCredPres"/>
        /// Valor do crédito presumido
        /// </summary>
        private static readonly int vCredPres = 2;
        /// <summary>
        /// The index for <see cref="vCredPresCondSus"/>
        /// Valor do crédito presumido em condição suspensiva
        /// </summary>
        private static readonly int vCredPresCondSus = 3;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgCBSCredPresCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgCBSCredPresCommand(string data) : base(data)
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
                sb.Append("<gCBSCredPres>");
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // pCredPres is required. The two values that follow go through AddOptionalTag,
                    // which takes the whole array and an index, so shorter lines can omit them.
                    AddTag("pCredPres", fields[pCredPres], sb, NotaDetImpostogIBSCBSgCBSCredPres, "<gCBSCredPres>");
                    // vCredPres is written before vCredPresCondSus, so the element order follows
                    // the index order.
                    AddOptionalTag("vCredPres", fields, vCredPres, sb);
                    AddOptionalTag("vCredPresCondSus", fields, vCredPresCondSus, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors are reported under the label gCredPres, while the element written is
                    // gCBSCredPres.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSCredPres, "<gCredPres>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgCBSCredPres, "<gCredPres>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The closing tag is always appended, so the group stays balanced even after
                    // an error.
                    sb.Append("</gCBSCredPres>");
                }
            }
        }
    }
}
