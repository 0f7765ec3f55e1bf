/*
 * Writes the opening of a numbered det element for one item and fills it with six tags taken from
 * one delimited text line. The line is split on the shared Separator, and fields 1 to 6 become
 * cMunIni, xMunIni, cMunFim, xMunFim, vPrest and vRec in that fixed order; field 0 is not read.
 * Only the opening det tag is written here. Failures are reported through Engine.CreateError with
 * NumberLine instead of propagating, so the caller keeps running.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. vRec at 6 means the line needs at least seven fields: a
        /// six-field line throws at split[6] after the first five values were already handed to
        /// AddTag.
        /// </summary>
        private static readonly int cMunIni = 1;
        private static readonly int xMunIni = 2;
        private static readonly int cMunFim = 3;
        private static readonly int xMunFim = 4;
        private static readonly int vPrest = 5;
        private static readonly int vRec = 6;

        /// <summary>
        /// Item number written into the nItem attribute; it is supplied by the caller at
        /// construction and is not checked here.
        /// </summary>
        private int _itemNota;
        String grupo;
        public CTeDetHeaderCommand(string data, int itemNota) : base(data)
        {
            _itemNota = itemNota;
        }

        public new void Execute(StringBuilder sb)
        {
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                sb.Append("<det nItem=\"").Append(_itemNota).Append("\">");

                AddTag("cMunIni", split[cMunIni], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDet, "<det>");
                AddTag("xMunIni", split[xMunIni], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDet, "<det>");
                AddTag("cMunFim", split[cMunFim], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDet, "<det>");
                AddTag("xMunFim", split[xMunFim], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDet, "<det>");
                
                AddTag("vPrest", split[vPrest], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDet, "<det>");
                AddTag("vRec", split[vRec], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDet, "<det>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDet
                                    , "<det>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDet
                                    , "<det>", "", "Erro não identificado", e.Message));
            }

        }
    }
}
