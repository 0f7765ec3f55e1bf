/*
 * Builds a <gDevTrib> element from the first line of Data split on Separator. Field 1 is written
 * as vDevTrib through AddTag, then the whole field array and index 2 are handed to AddOptionalTag
 * for pDevTrib. Errors are recorded through Engine.CreateError, and the finally appends
 * </gDevTrib> in every case, so the output stays balanced even when a field is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgCBSgDevTribCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    /// <summary>
    /// The value is in field 1 and is written before the percentage from field 2, the file order.
    /// </summary>
    private static readonly int vDevTrib = 1;

    private static readonly int pDevTrib = 2;

    public CTeImpGIBSCBSgCBSgDevTribCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gDevTrib>");
        try
        {
            // The required vDevTrib comes first and the optional percentage after it.
            AddTag("vDevTrib", field[vDevTrib], sb, ConhecimentoImpGIBSCBSgCBSgDevTrib, "<gDevTrib>");
            AddOptionalTag("pDevTrib", field, pDevTrib, sb);
        }
        catch (IndexOutOfRangeException ex)
        {
            // Within this method, only field[vDevTrib] can raise this, when the line has fewer
            // than two parts. The array handed to AddOptionalTag is not indexed here.
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDevTrib, "<gDevTrib>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgDevTrib, "<gDevTrib>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gDevTrib>");
        }
    }
}
