/*
 * Writes one element whose name comes from field 1 and whose content comes from field 2 of the
 * split record, both handed to AddTag with the DadosAdicObs error code and the "<dadosAdic>"
 * label. Fields ["R", "obs", "texto"] produce the call AddTag("obs", "texto", ...).
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicObsDadosAdicCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 1 names the element, field 2 gives its value.
        /// </summary>
        private static readonly int nType = 1;
        private static readonly int nValue = 2; 

        public CTeDadosAdicObsDadosAdicCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sr.ReadLine();
                sr.ReadLine();

                string[] dados = Data.Split(Separator);

                try
                {
                    AddTag(dados[nType], dados[nValue], sb, AbstractTransformToXmlCTeSimp400.DadosAdicObs, "<dadosAdic>");
                }
                catch (IndexOutOfRangeException up)
                {
                    // A record with fewer than three fields ends here, so nothing is written for
                    // that observation.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicObs, "<dadosAdic>", "", "Faltou campos necessários", up.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicObs, "<dadosAdic>", "", "Erro não identificado", e.Message));
                }
            }
        }

    }
}
