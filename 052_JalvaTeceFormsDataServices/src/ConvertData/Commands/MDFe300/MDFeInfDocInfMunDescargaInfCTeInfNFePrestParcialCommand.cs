using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300
{
    /// <summary>
    /// Classe do comando que gera a tag (infNFePrestParcial).
    /// </summary>
    internal class MDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição _id no vetor.
        /// </summary>
        private static readonly int id = 0;

        /// <summary>
        /// Posição chNFe no vetor.
        /// </summary>
        private static readonly int chNFe = 1;
        #endregion

        #region Construtors

        /// <summary>
        /// Construtor de MDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand.
        /// </summary>
        /// <param name="data">Dados contido no arquivo txt.</param>
        public MDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand(string data)
            : base(data)
        { }
        #endregion

        #region Methods

        /// <summary>
        /// Executa o comando.
        /// </summary>
        /// <param name="sb">StringBuilder do documento</param>
        public void Execute(StringBuilder sb)
        {
            // The opening tag is written before parsing so the finally block always has a matching
            // element to close.
            sb.Append("<infNFePrestParcial>");
            // Field 0 is the record id and field 1 the invoice key.
            var dados = Data.Split(Separator);
            try
            {
                this.AddTag("chNFe", dados[chNFe], sb, dados[id], "<infNFePrestParcial>");
            }
            catch (IndexOutOfRangeException ioor)
            {
                // When the key is absent, an empty infNFePrestParcial element is still written and
                // the gap is recorded as an error.
                Engine.CreateError(new TransformError(NumberLine, dados[id], "<infNFePrestParcial>", string.Empty, @"Falta Campos", ioor.Message));
            }
            catch (Exception exp)
            {
                Engine.CreateError(new TransformError(NumberLine, dados[id], "<infNFePrestParcial>", string.Empty, @"Problema não identificado", exp.Message));
            }
            finally
            {
                // Closing in finally keeps the XML balanced whether the key was written or not.
                sb.Append("</infNFePrestParcial>");
            }
        }
        #endregion
    }
}
