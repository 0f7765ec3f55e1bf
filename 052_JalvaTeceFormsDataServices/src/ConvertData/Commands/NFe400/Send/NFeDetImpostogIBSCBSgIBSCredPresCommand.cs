namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogIBSCBSgIBSCredPresCommand" />
    /// </summary>
    public class NFeDetImpostogIBSCBSgIBSCredPresCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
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
        /// Initializes a new instance of the <see cref="NFeDetImpostogIBSCBSgIBSCredPresCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogIBSCBSgIBSCredPresCommand(string data) : base(data)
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
                // The opening tag is written before parsing.
                sb.Append("<gIBSCredPres>");
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // pCredPres is required. The two values that follow are optional and may be
                    // left off the end of the line.
                    AddTag("pCredPres", fields[pCredPres], sb, NotaDetImpostogIBSCBSgIBSCredPres, "<gIBSCredPres>");
                    // The optional tags keep index order, so vCredPres comes before
                    // vCredPresCondSus.
                    AddOptionalTag("vCredPres", fields, vCredPres, sb);
                    AddOptionalTag("vCredPresCondSus", fields, vCredPresCondSus, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Unlike the CBS version, errors here are labelled with the same element name
                    // that is written.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSCredPres, "<gIBSCredPres>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSCBSgIBSCredPres, "<gIBSCredPres>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The group is always closed.
                    sb.Append("</gIBSCredPres>");
                }
            }
        }
    }
}
