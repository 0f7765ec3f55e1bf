/*
 * Writes one element whose name and value both come from the record. Field 1 names the element and
 * field 2 is its value, and both are passed to AddTag with DadosAdicObs as the register. Short
 * records are logged rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicObsDadosAdicCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public CTeDadosAdicObsDadosAdicCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var st = new StringReader(Data))
            {
                st.ReadLine();
                st.ReadLine();

                var _tagsData = Data.Split(Separator);

                try
                {
                    // Example: fields [code, Obs, text] call AddTag with "Obs" as the tag name and
                    // "text" as the value. A record with only two fields throws on field 2.
                    AddTag(_tagsData[nType], _tagsData[nValue], sb, AbstractTransformToXmlCTe400.DadosAdicObs, "<dadosAdic>");
                }
                catch (IndexOutOfRangeException iEx)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicObs, "<dadosAdic>", "", "Faltou campos necessários", iEx.Message));
                }
                catch (Exception ex)
                {
                    // Exceptions from AddTag, including any it raises for the supplied name, are
                    // logged with a generic message.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicObs, "<dadosAdic>", "", "Erro não identificado", ex.Message));
                }

            }
        }
    }
}
