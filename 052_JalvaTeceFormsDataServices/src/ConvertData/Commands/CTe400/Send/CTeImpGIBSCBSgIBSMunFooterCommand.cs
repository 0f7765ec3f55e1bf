/*
 * Closes the <gIBSMun> element that CTeImpGIBSCBSgIBSMunHeaderCommand opens. It appends no opening
 * tag, writes field 2 of the first line of Data, split on Separator, as vIBSMun, and then appends
 * </gIBSMun> in the finally. It has to run after the header command, which leaves <gIBSMun> open,
 * so that vIBSMun lands inside that element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;

public class CTeImpGIBSCBSgIBSMunFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
{
    /// <summary>
    /// Field 1 is skipped. A line needs at least three parts, or the read of field 2 throws.
    /// </summary>
    private static readonly int vIBSMun = 2;

    public CTeImpGIBSCBSgIBSMunFooterCommand(string data) : base(data)
    {
    }

    public void Execute(StringBuilder sb)
    {
        using var lineReader = new StringReader(Data);
        var field = lineReader.ReadLine()!.Split(Separator);

        try
        {
            AddTag("vIBSMun", field[vIBSMun], sb, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>");
        }
        catch (IndexOutOfRangeException ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Falta Campos", ex.Message));
        }
        catch (Exception ex)
        {
            Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Problema não identificado", ex.Message));
        }
        finally
        {
            sb.AppendLine("</gIBSMun>");
        }
    }
}
