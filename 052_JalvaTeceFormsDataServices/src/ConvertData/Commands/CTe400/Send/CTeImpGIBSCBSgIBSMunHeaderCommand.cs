/*
 * Opens the <gIBSMun> element and writes field 1 of the first line of Data, split on Separator, as
 * pIBSMun through AddTag. It has no finally and appends no closing tag. The footer command writes
 * vIBSMun and </gIBSMun> later, so the two must run in that order.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSMunHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    private static readonly int pIBSMun = 1;

    public CTeImpGIBSCBSgIBSMunHeaderCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        // Appended before the try, so the opening tag stays in the output even when field 1 is
        // missing.
        sb.Append("<gIBSMun>");
        try
        {
            AddTag("pIBSMun", field[pIBSMun], sb, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Problema não identificado", ex.Message));
        }
    }
}
