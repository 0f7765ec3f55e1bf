using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Sit
{
    /// <summary>
    /// Classe responsável por ler as linhas do SPED e transformar o Conhecimento em Consultar SITUAÇÃO do Conhecimento
    /// </summary>
    public class CTeSitMiddleCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the environment field; position 0 holds the record identifier.
        /// </summary>
        int _tpAmb = 1;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeSitMiddleCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Define a ordem da criação do XML
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            string[] values = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // tpAmb is required. AddTag gets the record code and parent tag so a failure can
                // be reported against this group.
                AddTag("tpAmb", values[this._tpAmb], sb, ConhecimentoDataSitTpAmb, "<consulta>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A record without field 1 lands here and is logged for the current line instead
                // of stopping the conversion.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoDataSitTpAmb, "<consulta>", string.Empty, "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoDataSitTpAmb, "<consulta>", string.Empty, "Erro não identificado", ex.Message));
            }
        }
    }
}
