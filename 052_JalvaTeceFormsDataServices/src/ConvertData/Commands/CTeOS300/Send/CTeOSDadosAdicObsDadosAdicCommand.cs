/*
 * Turns one additional-observation record into a single XML element inside dadosAdic, taking both
 * the element name and its text from the record. Execute splits Data on Separator and passes field
 * 1 as the tag name and field 2 as the value to AddTag. A too-short record, or any other exception
 * from the call, goes to Engine.CreateError with NumberLine instead of escaping.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicObsDadosAdicCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public CTeOSDadosAdicObsDadosAdicCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();
                reader.ReadLine();

                var campos = Data.Split(Separator);

                try
                {
                    // Field 1 fills the tag-name slot that other commands give as a literal. For
                    // split items [id, name, text], AddTag receives name and text, and field 0 is
                    // not read.
                    AddTag(campos[nType], campos[nValue], sb, DadosAdicObs, "<dadosAdic>");
                }
                catch (IndexOutOfRangeException err)
                {
                    // This is reached when the split yields fewer than three items. The index
                    // fails before AddTag is called, so nothing from this record has been
                    // appended.
                    Engine.CreateError(new TransformError(
                            NumberLine,
                            DadosAdicObs,
                            "<dadosAdic>",
                            "",
                            $"Faltou campos necessários",
                            err.Message
                        )
                    );
                }
                catch (Exception err)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicObs, "<dadosAdic>", "",
                        "Erro não identificado", err.Message));
                }
            }
        }
    }
}
