/*
 * Creates the <gDif> element tied to ConhecimentoImpGIBSCBSgIBSUFgDif, writing field 1 of the
 * first line of Data as pDif and field 2 as vDif after splitting on Separator. The opening tag is
 * appended before the try and the closing tag in the finally, so the pair is written even when
 * both fields fail.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSUFgDifCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pDif = 1;

    private static readonly int vDif = 2;

    public CTeImpGIBSCBSgIBSUFgDifCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        // Lines after the first in Data are ignored; only this one is split.
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gDif>");
        try
        {
            AddTag("pDif", field[pDif], sb, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>");
            AddTag("vDif", field[vDif], sb, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDif, "<gDif>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gDif>");
        }
    }
}
