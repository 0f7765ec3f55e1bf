/*
 * Writes one element whose name and content both come from the record, through AddTagEmpty. Data
 * is split on Separator; field 1 becomes the tag name and field 2 its value. Failures are logged
 * under the DadosAdicObs group with the label "<dadosAdic>" instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDadosAdicObsDadosAdicCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the field used as the element name.
        /// </summary>
        private static readonly int nType = 1;
        /// <summary>
        /// Index of the element's content; the record needs at least three fields.
        /// </summary>
        private static readonly int nValue = 2;

        public NFeDadosAdicObsDadosAdicCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();
                reader.ReadLine();

                string[] myval = Data.Split(Separator);

                try
                {
                    // Arguments are read left to right, so a record with two fields throws on
                    // myval[nValue] and AddTagEmpty is never reached.
                    AddTagEmpty(myval[nType], myval[nValue], sb);
                }
                catch (IndexOutOfRangeException iore)
                {
                    // Reports missing required fields; C# needs this more specific catch before
                    // the catch for Exception.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicObs,
                                "<dadosAdic>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicObs,
                                "<dadosAdic>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
            }
        }
    }
}
