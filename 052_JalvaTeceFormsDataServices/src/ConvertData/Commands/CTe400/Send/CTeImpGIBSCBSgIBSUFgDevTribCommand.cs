/*
 * Writes a <gDevTrib> element from the first line of Data split on Separator. Field 1 becomes
 * vDevTrib through AddTag, and field 2 is offered to AddOptionalTag as pDevTrib. Errors are logged
 * through Engine.CreateError under ConhecimentoImpGIBSCBSgIBSUFgDevTrib, and the finally appends
 * </gDevTrib> even when vDevTrib could not be written.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSUFgDevTribCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    /// <summary>
    /// The value is taken from field 1 and the percentage from field 2, the XML order too.
    /// </summary>
    private static readonly int vDevTrib = 1;

    private static readonly int pDevTrib = 2;

    public CTeImpGIBSCBSgIBSUFgDevTribCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gDevTrib>");
        try
        {
            // This is the only index taken in the method. A line with one part throws here before
            // AddTag is called, so the output becomes an empty <gDevTrib></gDevTrib> plus a "Falta
            // Campos" error.
            AddTag("vDevTrib", field[vDevTrib], sb, ConhecimentoImpGIBSCBSgIBSUFgDevTrib, "<gDevTrib>");
            // Written after vDevTrib. It writes nothing when field 2 is absent.
            AddOptionalTag("pDevTrib", field, pDevTrib, sb);
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDevTrib, "<gDevTrib>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgDevTrib, "<gDevTrib>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gDevTrib>");
        }
    }
}
