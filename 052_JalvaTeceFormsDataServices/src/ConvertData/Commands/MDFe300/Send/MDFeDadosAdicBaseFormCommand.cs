using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag BaseForm
    /// </summary>
    public class MDFeDadosAdicBaseFormCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição do baseform no vetor
        /// </summary>
        private static readonly int BaseForm = 1;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicBaseFormcommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicBaseFormCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicBaseForm atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // Field 0 is the prefix and field 1 the base form value.
            var dados = Data.Split(Separator);
            try
            {
                // A line with only the prefix leaves out the tag and records a missing-fields
                // error.
                this.AddTag("BaseForm", dados[BaseForm], sb, DadosAdicBaseForm, "<BaseForm>");
            }
            catch (IndexOutOfRangeException ioor)
            {
                // Missing-field errors carry the BaseForm prefix and tag for tracing.
                Engine.CreateError(new TransformError(NumberLine, DadosAdicBaseForm, "<BaseForm>", string.Empty, @"Faltou campos necessários", ioor.Message));
            }
            catch (Exception exp)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicBaseForm, "<BaseForm>", string.Empty, @"Erro não identificado", exp.Message));
            }
        }
        #endregion Methods
    }
}
