/*
 * Writes the tpAmb, cUFAutor and either CNPJ or CPF tags of a distDFeInt request from one
 * delimited record. Field 3 is chosen when it is exactly 14 characters long; otherwise field 4 is
 * used. Any failure is recorded on the shared Engine with NumberLine and the NotaDFeMiddle marker.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.DFe
{
    public class CTeDFeMiddleCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field indexes in the split record; field 0 is not read.
        /// </summary>
        private int _tpAmb = 1;
        private int _cUFAutor = 2;
        private int _CNPJ = 3;
        private int _CPF = 4;

        public CTeDFeMiddleCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);
            try
            {
                // These two tags are added before the identifier check, so they remain in sb even
                // if a later step fails.
                AddTag("tpAmb", c[_tpAmb], sb, NotaDFeMiddle, "<distDFeInt>");
                AddTag("cUFAutor", c[_cUFAutor], sb, NotaDFeMiddle, "<distDFeInt>");
                // Only the length is checked. For example, an empty field 3 gives length 0 and
                // selects CPF from field 4.
                if (c[_CNPJ].Length == 14)
                {
                    AddTag("CNPJ", c[_CNPJ], sb, NotaDFeMiddle, "<distDFeInt>");
                }
                else
                {
                    // A four-field record whose field 3 is not 14 characters has no field 4. That
                    // throws IndexOutOfRangeException, reported below as missing fields.
                    AddTag("CPF", c[_CPF], sb, NotaDFeMiddle, "<distDFeInt>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeMiddle, "<distDFeInt>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeMiddle, "<distDFeInt>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
