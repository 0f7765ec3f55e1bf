/*
 * Writes one complete <Comp> element of the service value group: xNome from position 1 and vComp
 * from position 2 of the first line of the record. Each component record adds one <Comp>, which
 * lands inside the <vPrest> element when run between CTeVPrestHeaderCommand and
 * CTeVPrestFooterCommand.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    //     Informações do Valor da Prestação de Serviços de Transporte
    /// </summary>
    public class CTeVPrestCompCommand: AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int xNome = 1;
        private static readonly int vComp = 2;

        public CTeVPrestCompCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<Comp>");
                // ReadLine takes only the first line of Data, so any text after a line break is
                // ignored.
                string[] fields = sr.ReadLine().Split(new char[] { Separator });
                try
                {
                    AddTag("xNome", fields[xNome], sb, AbstractTransformToXmlCTe300.ConhecimentoVPrestComp, "<Comp>");
                    AddTag("vComp", fields[vComp], sb, AbstractTransformToXmlCTe300.ConhecimentoVPrestComp, "<Comp>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Errors use the ConhecimentoVPrestComp constant rather than a record field as
                    // the source identifier.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe300.ConhecimentoVPrestComp, "<Comp>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe300.ConhecimentoVPrestComp, "<Comp>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // Closes the element on success and after either catch, matching the opening
                    // tag written before the try.
                    sb.Append("</Comp>");
                }
            }
        }
    }
}
