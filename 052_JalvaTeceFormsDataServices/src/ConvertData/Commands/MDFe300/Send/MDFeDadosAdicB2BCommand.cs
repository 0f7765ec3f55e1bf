using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag B2B
    /// </summary>
    public class MDFeDadosAdicB2BCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Posição do Tipo no vetor
        /// </summary>
        private static readonly int nType = 1;

        /// <summary>
        /// Posição do valor no vetor
        /// </summary>
        private static readonly int nValue = 2;

        #endregion Attributes

        #region Construtors

        /// <summary>
        /// Cosntrutor da classe de DadosAdicB2Bcommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicB2BCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicB2B atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // Field 1 is the type attribute and field 2 the content. A line with no type field
                // is recorded as an error and nothing is written.
                var dados = this.Data.Split(Separator);
                if (dados.Length <= nType)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", string.Empty, @"Faltou campos necessários", string.Empty));
                    return;
                }
                // An empty type gives a bare <B2B> opening; otherwise the Type attribute is
                // written on the opening tag.
                if (string.IsNullOrEmpty(dados[nType]))
                {
                    sb.Append(@"<B2B>");
                }
                else
                {
                    this.AddAttributes("B2B", "Type", dados[nType], sb, DadosAdicB2B);
                }

                try
                {
                    // The content is appended as it stands, without escaping, so it must already
                    // be valid XML.
                    sb.Append(dados[nValue]);
                }
                catch (IndexOutOfRangeException ioor)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", string.Empty, @"Erro não identificado", exp.Message));
                }
                finally
                {
                    // B2B is closed even when the content field is missing, so the element is left
                    // empty but balanced.
                    sb.Append(@"</B2B>");
                }
            }
        }
        #endregion Methods
    }
}
