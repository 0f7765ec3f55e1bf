using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag ErpControl
    /// </summary>
    public class MDFeDadosAdicErpControlCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição ErpControl no vetor
        /// </summary>
        private static readonly int ErpControl = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicErpControlcommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicErpControlCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicErpControl atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // Field 0 is the prefix and field 1 the ERP control value.
            var dados = Data.Split(Separator);
            try
            {
                // As an optional tag, it may be left out when the value is empty.
                this.AddOptionalTag("ErpControl", dados[ErpControl], sb);
            }
            catch (IndexOutOfRangeException ioor)
            {
                // Only a line too short to have field 1 counts as missing fields; an empty value
                // does not.
                Engine.CreateError(new TransformError(this.NumberLine, DadosAdicErpControl, "<ErpControl>", string.Empty, @"Faltou campos necessários", ioor.Message));
            }
            catch (Exception exp)
            {
                Engine.CreateError(new TransformError(this.NumberLine, DadosAdicErpControl, "<ErpControl>", string.Empty, @"Erro não identificado", exp.Message));
            }
        }

        #endregion Methods
    }
}
