/*
 * Writes a complete prop element from one delimited line with fields at indices 1 to 6. Field 1
 * becomes CNPJ or CPF depending on its length, and field 2 becomes TAF or NroRegEstadual the same
 * way. Then xNome, the IE and UF pair as one group, and tpProp follow in that order, which fixes
 * the element order in the XML. Errors are recorded through Engine.CreateError, and the finally
 * block closes prop in every case.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CNPJ_CPF = 1;
		private static readonly int TAF_NroRegEstadual = 2;
		private static readonly int xNome = 3;
        private static readonly int IE = 4;
        private static readonly int UF = 5;
        private static readonly int tpProp = 6;
          
		public CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var values = Data.Split(Separator);
            try
            {
                sb.Append("<prop>");

                // Values longer than 11 characters, or empty values, go to CNPJ through
                // AddTagEmpty; values of 1 to 11 characters go to CPF. For example, 14 characters
                // give CNPJ and 11 give CPF.
                if (values[CNPJ_CPF].Length > 11 || values[CNPJ_CPF].Length == 0) { AddTagEmpty("CNPJ", values[CNPJ_CPF], sb); }
                else AddTag("CPF", values[CNPJ_CPF], sb, ConhecimentoRodoOSVeicProp, "<prop>");


                if (values[TAF_NroRegEstadual].Length == 12) { AddTag("TAF", values[TAF_NroRegEstadual], sb, ConhecimentoRodoOSVeicProp, "<prop>"); }
                else AddTag("NroRegEstadual", values[TAF_NroRegEstadual], sb, ConhecimentoRodoOSVeicProp, "<prop>");


                AddTag("xNome", values[xNome], sb, ConhecimentoRodoOSVeicProp, "<prop>");

                // Both Tag values are indexed before the call. A line with fewer than six fields
                // therefore fails here, before any part of the group is written.
                AddOptionalMandatoryTagGroup(sb, ConhecimentoRodoOSVeicProp, "<prop>",
                    new Tag { Name = "IE", Value = values[IE], Optional = false },
                    new Tag { Name = "UF", Value = values[UF], Optional = false }
                    );

                AddTag("tpProp", values[tpProp], sb, ConhecimentoRodoOSVeicProp, "<prop>");
			}
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<prop>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<prop>", "", "Problema não identificado", ex.Message));
			}
            finally
            {
                sb.Append("</prop>");
            }
        }
    }
}
