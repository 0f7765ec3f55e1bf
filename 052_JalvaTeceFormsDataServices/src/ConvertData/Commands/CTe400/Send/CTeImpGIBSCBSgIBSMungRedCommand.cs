/*
 * Writes the <gRed> element whose errors are attributed to ConhecimentoImpGIBSCBSgIBSMungRed.
 * pRedAliq comes from field 1 and pAliqEfet from field 2 of the first line of Data, split on
 * Separator. Failures are logged through Engine.CreateError rather than thrown, and </gRed> is
 * appended in the finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSMungRedCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pRedAliq = 1;

    private static readonly int pAliqEfet = 2;

    public CTeImpGIBSCBSgIBSMungRedCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gRed>");
        try
        {
            AddTag("pRedAliq", field[pRedAliq], sb, ConhecimentoImpGIBSCBSgIBSMungRed, "<gRed>");
            // Field 0 is never read here, yet a line still needs at least three parts for both
            // tags to be written.
            AddTag("pAliqEfet", field[pAliqEfet], sb, ConhecimentoImpGIBSCBSgIBSMungRed, "<gRed>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungRed, "<gRed>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMungRed, "<gRed>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gRed>");
        }
    }
}
