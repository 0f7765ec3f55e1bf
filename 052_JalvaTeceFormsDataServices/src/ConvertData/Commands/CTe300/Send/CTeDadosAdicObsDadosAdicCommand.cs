/*
 * Writes a free-form element inside dadosAdic whose name is field 1 and whose value is field 2, so
 * the record itself decides the tag name. A record with fewer than three fields writes nothing and
 * logs missing fields.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicObsDadosAdicCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int nType = 1;
        static readonly int nValue = 2;

        public CTeDadosAdicObsDadosAdicCommand(string data) : base(data)
        {
        }


        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string line = reader.ReadLine();
                line = reader.ReadLine();
                var dadosarray = Data.Split(Separator);
                try
                {
                    // Example: fields [id, obs, texto] pass obs as the element name and texto as
                    // its value. The parent tag given matches the one opened by
                    // CTeDadosAdicHeaderCommand.
                    AddTag(dadosarray[nType], dadosarray[nValue], sb, DadosAdicObs, "<dadosAdic>");
                }
                catch (IndexOutOfRangeException ex )
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicObs, "<dadosAdic>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicObs, "<dadosAdic>", "", "Erro não identificado", ex.Message));
                }
                
            }
        }
    }
}
