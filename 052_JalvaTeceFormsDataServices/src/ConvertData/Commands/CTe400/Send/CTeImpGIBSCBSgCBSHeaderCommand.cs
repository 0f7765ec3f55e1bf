/*
 * Opens the <gCBS> element in the output. Execute takes the first line of Data, splits it on
 * Separator and writes field 1 as pCBS through AddTag. There is no finally and no closing tag, so
 * <gCBS> is still open when Execute returns, and the commands run after it have to fill and close
 * it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgCBSHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pCBS = 1;

    public CTeImpGIBSCBSgCBSHeaderCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        sb.Append("<gCBS>");
        try
        {
            // A line with one part makes field[1] throw. The error is logged as "Falta Campos",
            // and <gCBS> has already been appended.
            AddTag("pCBS", field[pCBS], sb, ConhecimentoImpGIBSCBSgCBS, "<gCBS>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Problema não identificado", ex.Message));
        }
    }
}
