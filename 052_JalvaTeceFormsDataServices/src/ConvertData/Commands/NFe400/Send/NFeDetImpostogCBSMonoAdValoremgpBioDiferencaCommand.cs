namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines the <see cref="NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand" />
    /// </summary>
    public class NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        /// <summary>
        /// The index for <see cref="qBCBioComb"/>
        /// Quantidade de bicombustível
        /// </summary>
        private static readonly int qBCBioComb = 1;
        /// <summary>
        /// The index for <see cref="vCBSDiferenca"/>
        /// CBS Monofásica Diferida sobre Diferença de Biocombustível previsto na Energética Nacional (em R$)
        /// </summary>
        private static readonly int vCBSDiferenca = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand"/> class.
        /// </summary>
        /// <param name="data">the data<see cref="string"/></param>
        public NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="sb">the sb<see cref="StringBuilder"/></param>
        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is read. Extra lines are ignored.
            using (StringReader dataReader = new StringReader(Data))
            {
                // The opening tag is appended before any field is checked, so an element is
                // produced even for a line with no values.
                sb.Append("<gpBioDiferenca>");
                // Field zero is the record identifier. Splitting happens outside the try block, so
                // a failure here is not recorded as a transform error.
                string[] fields = dataReader.ReadLine().Split(Separator);

                try
                {
                    // Both values are required and are written in the order shown. A line with
                    // only two fields writes qBCBioComb and then fails on vCBSDiferenca.
                    AddTag("qBCBioComb", fields[qBCBioComb], sb, NotaDetImpostogCBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>");
                    AddTag("vCBSDiferenca", fields[vCBSDiferenca], sb, NotaDetImpostogCBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A missing field is recorded against this line number, and conversion goes on
                    // with the next command.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The finally block keeps the element closed even after an error.
                    sb.Append("</gpBioDiferenca>");
                }
            }
        }
    }
}
