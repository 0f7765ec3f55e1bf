/*
 * Writes a <gDif> element from the first line of Data. After splitting on Separator, field 1
 * becomes pDif and field 2 becomes vDif, both through AddTag. The closing tag is in the finally,
 * so the element is closed whether the fields were written or an error was logged.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgCBSgDifCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pDif = 1;

    private static readonly int vDif = 2;

    public CTeImpGIBSCBSgCBSgDifCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gDif>");
        try
        {
            AddTag("pDif", field[pDif], sb, ConhecimentoImpGIBSCBSgCBSgDif, "<gDif>");
            // With a line of two parts, pDif is already appended when field[2] throws. The output
            // then holds <gDif> with pDif only, the closing tag, and one "Falta Campos" error.
            AddTag("vDif", field[vDif], sb, ConhecimentoImpGIBSCBSgCBSgDif, "<gDif>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDif, "<gDif>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDif, "<gDif>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gDif>");
        }
    }
}
