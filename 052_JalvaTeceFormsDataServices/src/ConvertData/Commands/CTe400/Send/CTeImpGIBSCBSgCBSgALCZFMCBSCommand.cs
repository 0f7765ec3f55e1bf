/*
 * Writes one complete <gALCZFMCBS> element from a single text line: fields 1 and 2 of the first
 * line of Data, split on Separator, become pAliqEfetRegCBS and vTribRegCBS in that order. Failures
 * inside the try are reported through Engine.CreateError instead of being thrown, and the finally
 * writes the closing tag whichever branch ran.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgCBSgALCZFMCBSCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pAliqEfetRegCBS = 1;

    private static readonly int vTribRegCBS = 2;

    public CTeImpGIBSCBSgCBSgALCZFMCBSCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        // Only the first line is read. If Data is empty, ReadLine returns null and Split throws
        // here, outside the try, before any tag is appended.
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gALCZFMCBS>");
        try
        {
            AddTag("pAliqEfetRegCBS", field[pAliqEfetRegCBS], sb, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>");
            AddTag("vTribRegCBS", field[vTribRegCBS], sb, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgALCZFMCBS, "<gALCZFMCBS>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gALCZFMCBS>");
        }
    }
}
