/*
 * Writes <gRed> for the ConhecimentoImpGIBSCBSgIBSUFgRed context. Fields 1 and 2 of the first line
 * of Data, split on Separator, become pRedAliq and pAliqEfet through AddTag, in that order.
 * Missing fields and other exceptions are both caught and logged through Engine.CreateError with
 * different texts, and the finally closes </gRed> in either case.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSUFgRedCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pRedAliq = 1;

    private static readonly int pAliqEfet = 2;

    public CTeImpGIBSCBSgIBSUFgRedCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gRed>");
        try
        {
            AddTag("pRedAliq", field[pRedAliq], sb, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>");
            AddTag("pAliqEfet", field[pAliqEfet], sb, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>");
        }
        catch (IndexOutOfRangeException ex)
        {
            // NumberLine and ex.Message are passed along with the group tag, so each logged error
            // names the group whose field was missing.
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUFgRed, "<gRed>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gRed>");
        }
    }
}
