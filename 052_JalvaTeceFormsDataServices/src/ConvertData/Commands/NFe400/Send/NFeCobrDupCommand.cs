/*
 * Turns the first line of Data into one <dup> element. nDup and dVenc from fields 1 and 2 go
 * through AddOptionalTag, and vDup from field 3 goes through AddTag under NotaCobrDup. The opening
 * tag is written before parsing and the closing tag in finally, so the element is always balanced.
 * Missing or failing fields are reported through Engine.CreateError.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeCobrDupCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line.
        /// </summary>
        private static readonly int nDup = 1;
        private static readonly int dVenc = 2;
        private static readonly int vDup = 3;

        public NFeCobrDupCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                // Written before the split, so <dup> is present even if a field is missing.
                sb.Append("<dup>");
                var lineData = strReader.ReadLine().Split(Separator);
                try
                {

                    // This overload gets the value already indexed, so a line shorter than three
                    // fields throws IndexOutOfRangeException here, even though the tag itself is
                    // optional.
                    AddOptionalTag("nDup", lineData[nDup], sb);
                    AddOptionalTag("dVenc", lineData[dVenc], sb);
                    // vDup goes through AddTag with NotaCobrDup and "<dup>" as its error context,
                    // unlike the two optional tags above.
                    AddTag("vDup", lineData[vDup], sb, NotaCobrDup, "<dup>");

                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCobrDup,
                                                          "<dup>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCobrDup,
                                                          "<dup>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // In finally, so </dup> follows every <dup> written above.
                    sb.Append("</dup>");
                }

            }
        }
    }


}
