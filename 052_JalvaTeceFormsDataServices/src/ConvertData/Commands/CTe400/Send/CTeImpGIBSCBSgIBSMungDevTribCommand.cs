/*
 * Writes a <gDevTrib> element and reports errors under ConhecimentoImpGIBSCBSgIBSMungDevTrib. The
 * line is split on Separator, field 1 goes to AddTag as vDevTrib, and the array with index 2 goes
 * to AddOptionalTag for pDevTrib. Both exception handlers log through Engine.CreateError and
 * return normally, and the finally closes </gDevTrib> whichever path ran.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSMungDevTribCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    /// <summary>
    /// The value sits in field 1 and the percentage in field 2, the order the XML keeps.
    /// </summary>
    private static readonly int vDevTrib = 1;

    private static readonly int pDevTrib = 2;

    public CTeImpGIBSCBSgIBSMungDevTribCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        // The null-forgiving ReadLine means an empty Data throws in Split here. This happens
        // before the try and before <gDevTrib> is appended, so that failure reaches the caller
        // instead of Engine.CreateError.
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gDevTrib>");
        try
        {
            // The percentage comes after vDevTrib; it is left out when the field is absent.
            AddTag("vDevTrib", field[vDevTrib], sb, ConhecimentoImpGIBSCBSgIBSMungDevTrib, "<gDevTrib>");
            AddOptionalTag("pDevTrib", field, pDevTrib, sb);
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungDevTrib, "<gDevTrib>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungDevTrib, "<gDevTrib>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gDevTrib>");
        }
    }
}
