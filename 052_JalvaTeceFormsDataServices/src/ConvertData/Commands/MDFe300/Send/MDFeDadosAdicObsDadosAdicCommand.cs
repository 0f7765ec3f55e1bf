using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando das observações de dadosAdic
    /// </summary>
    public class MDFeDadosAdicObsDadosAdicCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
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
        /// Cosntrutor da classe de DadosAdicObsDadosAdicCommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicObsDadosAdicCommand(string data)
            : base(data)
        {
        }

        #endregion Construtors

        #region Methods

        /// <summary>
        /// Executa o comando DadosAdicObs atraves de nodos no documento
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(this.Data))
            {
                // Field 1 names the tag and field 2 holds its value, so the element name comes
                // from the data.
                var dados = this.Data.Split(Separator);
                
                try
                {
                    // A name from the input that is not a valid XML name gives an element the
                    // schema will not accept.
                    this.AddTag(dados[nType], dados[nValue], sb, DadosAdicObs, "<dadosAdic>");
                }
                catch (IndexOutOfRangeException ioor)
                {
                    // A line with a name but no value is logged as missing fields and nothing is
                    // written.
                    Engine.CreateError(new TransformError(this.NumberLine, DadosAdicObs, "<dadosAdic>", string.Empty, @"Faltou campos necessários", ioor.Message));
                }
                catch (Exception exp)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, DadosAdicObs, "<dadosAdic>", string.Empty, @"Erro não identificado", exp.Message));
                }
            }
        }
        #endregion Methods
    }
}
