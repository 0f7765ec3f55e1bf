/*
 * Turns Data into a <B2B> element whose text is field 2, copied as it stands. A missing, empty or
 * null field 1 gives a plain <B2B> opening tag. Otherwise AddAttributes writes the tag with field
 * 1 as Type. The closing tag is appended in finally, and errors are reported under DadosAdicB2B
 * with "<dadosAdic>".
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

    public class NFeDadosAdicB2BCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split Data.
        /// </summary>
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public NFeDadosAdicB2BCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                strReader.ReadLine();


                var lineData = Data.Split(Separator);
                // The Length test comes first and || short-circuits, so field 1 is never indexed
                // when it does not exist. Fields [A] give Length 1 <= 1 and take the plain tag;
                // fields [A, T, v] give Length 3 and pass "T" to AddAttributes.
                if (lineData.Length <= nType || string.IsNullOrEmpty(lineData[nType]))

                {
                    sb.Append("<B2B>");



                }
                else
                {


                    // Used only when field 1 exists and is non-empty.
                    AddAttributes("B2B", "Type", lineData[nType], sb, DadosAdicB2B);
                }

                try
                {
                    // Appended without escaping. A line without field 2 throws here and is
                    // recorded below; an opening tag has already been written at this point.
                    sb.Append(lineData[nValue]);
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2B,
                                                          "<dadosAdic>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2B,
                                                          "<dadosAdic>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // In finally, so whichever opening tag was chosen above is closed.
                    sb.Append("</B2B>");
                }

            }
        }
    }
}
