/*
 * Wraps a single vIBSMonoRet value, read from position 1 of the first Separator-delimited line of
 * Data, in a <gMonoRet> group. A short line is recorded as a missing-fields TransformError through
 * Engine.CreateError. The finally block still appends </gMonoRet>, leaving an empty element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class  NFeDetImpostogIBSMonoAdValoremgMonoRetCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdValoremgMonoRetCommand(string data) : base(data) { }

        #region Constantes
        private static readonly int vIBSMonoRet = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                
                sb.Append("<gMonoRet>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    // A line with only one field makes line[1] throw, so no child is written and
                    // the group ends up empty but closed.
                    AddTag("vIBSMonoRet", line[vIBSMonoRet], sb, NotaDetImpostogIBSMonoAdValoremgMonoRet, "<gMonoRet>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgMonoRet, "<gMonoRet>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                     Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgMonoRet, "<gMonoRet>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoRet>");
                }
            }
        }
    }
}
