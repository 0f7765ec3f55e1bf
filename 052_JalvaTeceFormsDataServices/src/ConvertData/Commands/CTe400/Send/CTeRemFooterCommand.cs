/*
 * Finishes a rem element. It reads the optional email from field 6 of the first line of Data, then
 * appends the closing rem tag. It pairs with the rem header command, which opens the element and
 * writes fields 1 to 5, so when run after it, email comes after those children.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeRemFooterCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int email = 6;

        public CTeRemFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader dtte = new StringReader(Data))
            {
                // Only the first line of Data is split, and any later lines are ignored.
                string[] dttes = dtte.ReadLine().Split(Separator);

                try
                {
                    AddOptionalTag("email", dttes[email], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, 
                        AbstractTransformToXmlCTe400.ConhecimentoRem, 
                        "<rem>", 
                        "", 
                        "Falta Campos", 
                        ex.Message));
                }
                catch(Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRem,
                        "<rem>", 
                        "", 
                        "Problema não identificado", 
                        ex.Message));
                }
                finally
                {
                    // Closing in the finally keeps rem balanced even when the email lookup fails.
                    sb.Append("</rem>");
                }
            }
        }
    }
}
