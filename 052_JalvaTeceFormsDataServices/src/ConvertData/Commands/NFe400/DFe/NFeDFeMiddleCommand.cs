/*
 * Writes the identification tags of a distDFeInt request from one delimited line: tpAmb from field
 * 1, cUFAutor from field 2, then either CNPJ from field 3 or CPF from field 4. The positions are
 * held in instance fields. The choice between CNPJ and CPF depends only on the length of field 3.
 * Failures are logged on the engine under the NotaDFeMiddle record with the <distDFeInt> label.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe
{
    using System;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeDFeMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private int _tpAmb = 1;
        private int _cUFAutor = 2;
        private int _CNPJ = 3;
        private int _CPF = 4;

        // Fim da configuração da ordem e posição das informações
        public NFeDFeMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                this.AddTag("tpAmb", fields[this._tpAmb], sb, AbstractTransformToXmlNFe400.NotaDFeMiddle, "<distDFeInt>");
                this.AddTag("cUFAutor", fields[this._cUFAutor], sb, AbstractTransformToXmlNFe400.NotaDFeMiddle, "<distDFeInt>");
                // Exactly 14 characters selects CNPJ. Anything else, including an empty field 3,
                // writes the CPF from field 4 instead, so a line that relies on CPF needs at least
                // five fields.
                if (fields[this._CNPJ].Length == 14)
                {
                    this.AddTag("CNPJ", fields[this._CNPJ], sb, AbstractTransformToXmlNFe400.NotaDFeMiddle, "<distDFeInt>");
                }
                else
                {
                    // Field 4 goes to AddTag without a length check.
                    this.AddTag("CPF", fields[this._CPF], sb, AbstractTransformToXmlNFe400.NotaDFeMiddle, "<distDFeInt>");
                }
            }
            catch (IndexOutOfRangeException itor)
            {
                // A line with fewer than four fields fails at the field 3 length test, after tpAmb
                // and cUFAutor have already been passed to AddTag.
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeMiddle,
                                    "<distDFeInt>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeMiddle,
                                    "<distDFeInt>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
