/*
 * Writes the body of a distDFeInt request: tpAmb and cUFAutor, then either CNPJ or CPF, each with
 * "<distDFeInt>" as parent. The choice between CNPJ and CPF depends only on the length of field 3.
 * Missing fields and other exceptions are recorded under NotaDFeMiddle through Engine.CreateError.
 * Tags appended before the failure stay in the output.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.DFe
{
    public class CTeDFeMiddleCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based field positions in the split line.
        /// </summary>
        private int _tpAmb = 1;
        private int _cUFAutor = 2;
        private int _CNPJ = 3;
        private int _CPF = 4;

        public CTeDFeMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);

            try
            {
                //população da tag tpAmb
                AddTag("tpAmb", dataSplitted[_tpAmb], sb, NotaDFeMiddle, "<distDFeInt>");

                //população da tag cUFAutor
                AddTag("cUFAutor", dataSplitted[_cUFAutor], sb, NotaDFeMiddle, "<distDFeInt>");

                //população da tag CNPJ
                if (dataSplitted[_CNPJ].Length == 14)
                {
                    // A 14-character field 3 is written as CNPJ, and field 4 is not read in that
                    // case.
                    AddTag("CNPJ", dataSplitted[_CNPJ], sb, NotaDFeMiddle, "<distDFeInt>");
                }
                else
                {
                    // Any other length, including an empty field 3, falls back to field 4. For
                    // example, an empty field 3 and "12345678901" in field 4 produce a CPF tag. If
                    // field 4 is absent, the catch below reports missing fields after tpAmb and
                    // cUFAutor have been appended.
                    AddTag("CPF", dataSplitted[_CPF], sb, NotaDFeMiddle, "<distDFeInt>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaDFeMiddle,
                    "<distDFeInt>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaDFeMiddle,
                    "<distDFeInt>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
