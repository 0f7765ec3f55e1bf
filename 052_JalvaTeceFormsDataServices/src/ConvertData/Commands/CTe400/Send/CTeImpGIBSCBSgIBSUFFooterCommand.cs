/*
 * Finishes the <gIBSUF> element without opening it. Field 2 of the first line of Data, split on
 * Separator, is written as vIBSUF, and </gIBSUF> follows in the finally. The matching opening tag
 * has to be in the buffer already, so this command belongs after the one that opens gIBSUF.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSUFFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int vIBSUF = 2;

    public CTeImpGIBSCBSgIBSUFFooterCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        try
        {
            // Field 1 is skipped. With fewer than three parts this index throws, and </gIBSUF> is
            // still appended after the "Falta Campos" error.
            AddTag("vIBSUF", field[vIBSUF], sb, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gIBSUF>");
        }
    }
}
