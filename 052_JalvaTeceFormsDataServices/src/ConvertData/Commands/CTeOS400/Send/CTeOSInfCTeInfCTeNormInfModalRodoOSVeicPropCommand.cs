/*
 * Writes the complete prop element from columns 1 to 6 of the data line. It writes an identifier
 * (CNPJ or CPF, chosen by length), a registration (TAF or NroRegEstadual, chosen by length),
 * xNome, an IE and UF pair handed over as one group, and tpProp. The end tag is in finally, so it
 * is emitted even after an error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand(String data) : base(data)
        {

        }

        private static readonly int CNPJ_CPF = 1;
        private static readonly int TAF_NroRegEstadual = 2;
        private static readonly int xNome = 3;
        private static readonly int IE = 4;
        private static readonly int UF = 5;
        private static readonly int tpProp = 6;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<prop>");
                // A value longer than 11 characters, or an empty one, goes to AddTagEmpty as CNPJ,
                // and lengths 1 to 11 go to AddTag as CPF. So 14 digits give CNPJ, 11 give CPF and
                // an empty field gives CNPJ.
                if (columns[CNPJ_CPF].Length > 11 || columns[CNPJ_CPF].Length == 0)
                {
                    AddTagEmpty("CNPJ", columns[CNPJ_CPF], sb);
                }
                else
                {
                    AddTag("CPF", columns[CNPJ_CPF], sb, ConhecimentoRodoOSVeicProp, "<prop>");
                }

                // Same rule as the rodoOS header: exactly 12 characters give TAF, and any other
                // length, including empty, gives NroRegEstadual.
                if (columns[TAF_NroRegEstadual].Length == 12)
                {
                    AddTag("TAF", columns[TAF_NroRegEstadual], sb, ConhecimentoRodoOSVeicProp, "<prop>");
                }
                else
                {
                    AddTag("NroRegEstadual", columns[TAF_NroRegEstadual], sb, ConhecimentoRodoOSVeicProp, "<prop>");
                }

                AddTag("xNome", columns[xNome], sb, ConhecimentoRodoOSVeicProp, "<prop>");
                // IE and UF are passed together as one group to AddOptionalMandatoryTagGroup, each
                // marked Optional = false.
                AddOptionalMandatoryTagGroup(sb, ConhecimentoRodoOSVeicProp, "<prop>",
                        new AbstractTransformToXml.Tag { Name = "IE", Value = columns[IE], Optional = false },
                        new AbstractTransformToXml.Tag { Name = "UF", Value = columns[UF], Optional = false }
                );
                AddTag("tpProp", columns[tpProp], sb, ConhecimentoRodoOSVeicProp, "<prop>");


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<prop>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<prop>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</prop>");
            }

        }
    }
}
