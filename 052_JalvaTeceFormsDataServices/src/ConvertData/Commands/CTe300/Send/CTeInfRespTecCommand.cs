/*
 * Writes the infRespTec element from the first data line. Fields 1 to 4 give CNPJ, xContato, email
 * and fone through AddTag, and fields 5 and 6 are handed as a pair to
 * AddOptionalMandatoryTagGroup. Errors are logged through Engine with the infRespTec group and
 * tag, and </infRespTec> is appended in finally on every path. The table above the class gives
 * sizes for the first four fields only.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /*
    ==========================================================================
    Campo    Descrição                                                   TAM
    A20      Informações do Responsável Técnico                        pai-A20
    A21      CNPJ da pessoa jurídica resposnsável pelo sistema CT-e     1-14 N
    A22      Nome da pessoa a ser contactada                           1-60 C
             E-mail da pessoa a ser contactada
    A24      Telefone da pessoa a ser contactada                       7-14 N
    */

    public class CTeInfRespTecCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int xContato = 2;
        private static readonly int email = 3;
        private static readonly int fone = 4;
        /// <summary>
        /// idCSRT and hashCSRT are not indexed directly in Execute; their positions are passed into
        /// Tag objects together with the line.
        /// </summary>
        private static readonly int idCSRT = 5;
        private static readonly int hashCSRT = 6;

        public CTeInfRespTecCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<infRespTec>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CNPJ", linha[CNPJ], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("xContato", linha[xContato], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("email", linha[email], sb, ConhecimentoInfRespTec, "<infRespTec>");
                    AddTag("fone", linha[fone], sb, ConhecimentoInfRespTec, "<infRespTec>");

                    // The group receives the whole split line and the indices instead of values.
                    // Reading positions 5 and 6 is therefore left to Tag and the group method
                    // rather than done by an index expression here, unlike the four AddTag calls
                    // above.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoInfRespTec, "<infRespTec>",
                        new AbstractTransformToXml.Tag("idCSRT", linha, idCSRT, false),
                        new AbstractTransformToXml.Tag("hashCSRT", linha, hashCSRT, false));


                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfRespTec, "<infRespTec>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfRespTec, "<infRespTec>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</infRespTec>");
                }
            }
        }
    }
}
