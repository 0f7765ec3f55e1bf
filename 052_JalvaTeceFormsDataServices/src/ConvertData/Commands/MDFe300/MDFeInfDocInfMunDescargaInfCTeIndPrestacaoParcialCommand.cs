using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300
{
    /// <summary>
    /// Classe do comando que gera a tag (indPrestacaoParcial).
    /// </summary>
    internal class MDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes
        /// <summary>
        /// Posição _id no vetor.
        /// </summary>
        private static readonly int id = 0;

        /// <summary>
        /// Posição indPrestacaoParcial no vetor.
        /// </summary>
        private static readonly int indPrestacaoParcial = 1;
        #endregion

        #region Construtors

        /// <summary>
        /// Construtor de MDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand.
        /// </summary>
        /// <param name="data">Dados contido no arquivo txt.</param>
        public MDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand(string data)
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
            // Field 0 is the record id and field 1 the flag, so a line with only an id fails the
            // index at 1.
            var dados = Data.Split(Separator);
            try
            {
                // The record id and the parent tag go into any error this tag raises.
                this.AddTag("indPrestacaoParcial", dados[indPrestacaoParcial], sb, dados[id], "<infCTe>");
            }
            catch (IndexOutOfRangeException ioor)
            {
                // A line too short to reach the flag is recorded as missing fields instead of
                // stopping the conversion.
                Engine.CreateError(new TransformError(this.NumberLine, dados[id], "<infCTe>", string.Empty, @"Falta Campos", ioor.Message));
            }
            catch (Exception exp)
            {
                // Any other failure is recorded with the same id and parent so the line can still
                // be traced.
                Engine.CreateError(new TransformError(this.NumberLine, dados[id], "<infCTe>", string.Empty, @"Problema não identificado", exp.Message));
            }
        }
        #endregion
    }
}
