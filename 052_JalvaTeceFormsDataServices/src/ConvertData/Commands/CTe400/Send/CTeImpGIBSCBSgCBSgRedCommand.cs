/*
 * Produces the <gRed> element for the CBS group. The first line of Data is split on Separator, and
 * fields 1 and 2 are written as pRedAliq and pAliqEfet, in that order, through AddTag. Any
 * exception from those steps becomes a TransformError for Engine.CreateError, and the finally
 * writes </gRed>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgCBSgRedCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pRedAliq = 1;

    private static readonly int pAliqEfet = 2;

    public CTeImpGIBSCBSgCBSgRedCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gRed>");
        try
        {
            AddTag("pRedAliq", field[pRedAliq], sb, ConhecimentoImpGIBSCBSgCBSgRed, "<gRed>");
            AddTag("pAliqEfet", field[pAliqEfet], sb, ConhecimentoImpGIBSCBSgCBSgRed, "<gRed>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgRed, "<gRed>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            // Any exception other than a missing index lands here, including one thrown by AddTag,
            // and is logged as "Problema não identificado". The method still returns normally.
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBSgRed, "<gRed>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gRed>");
        }
    }
}
