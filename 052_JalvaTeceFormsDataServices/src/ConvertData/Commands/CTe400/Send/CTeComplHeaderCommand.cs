/*
 * Opens the <compl> element and writes optional xCaracAd, xCaracSer and xEmi from fields 1 to 3 of
 * one delimited line, then leaves the element open. The body command adds origCalc, destCalc and
 * xObs, the fluxo and Entrega commands add their own elements, and CTeComplFooterCommand writes
 * the closing tag.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions 1 to 3, so a line needs four fields. Position 0 is not read.
        /// </summary>
        static readonly int xCaracAd = 1;
        static readonly int xCaracSer = 2;
        static readonly int xEmi = 3;

        public CTeComplHeaderCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<compl>");
                AddOptionalTag("xCaracAd", campos[xCaracAd], sb);
                AddOptionalTag("xCaracSer", campos[xCaracSer], sb);
                AddOptionalTag("xEmi", campos[xEmi], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // <compl> is appended before any field is read, so it stays in sb even when a
                // short line is recorded as "Falta Campos". Other exceptions become "Problema não
                // identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoCompl, "<compl>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoCompl, "<compl>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
