/*
 * Writes the body tags of the infCanc block from one delimited line: tpAmb from field 1, xServ
 * from field 2, chNFe from field 3, nProt from field 4 and xJust from field 5. It acts only when
 * the line begins with the NotaCancBody record text; other lines produce no output and no error.
 * When automatic filling is on and field 1 is empty, tpAmb comes from Parans.AutomaticTpAmb. When
 * CalcDigitVerifier is set, the key's check digit is recomputed and stored on the engine before
 * the key tag is written. Missing fields and other failures become TransformErrors for this line.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc
{
    public class NFeCancInfBodyCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private static readonly int tpAmb = 1;

        private static readonly int xServ = 2;
        private static readonly int chNFe = 3;
        private static readonly int nProt = 4;
        private static readonly int xJust = 5;

        // Fim da configuração da ordem e posição das informações
        public NFeCancInfBodyCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                if (this.Data != null && this.Data.StartsWith(AbstractTransformToXmlNFe400.NotaCancBody))
                {
                    if (this.Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[NFeCancInfBodyCommand.tpAmb]))
                    {
                        this.AddTag("tpAmb", this.Engine.Parans.AutomaticTpAmb, sb, AbstractTransformToXmlNFe400.NotaCancBody, "infCanc");
                    }
                    else
                    {
                        this.AddTag("tpAmb", fields[NFeCancInfBodyCommand.tpAmb], sb, AbstractTransformToXmlNFe400.NotaCancBody, "infCanc");
                    }

                    if (this.Engine.Parans.CalcDigitVerifier)
                    {
                        string chNFe = fields[NFeCancInfBodyCommand.chNFe];

                        // An optional "NFe" prefix is skipped before the first 43 key characters
                        // go to the checker. For "NFe" followed by 44 characters, the checked text
                        // is characters 3 through 45 of the field.
                        this.Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit((chNFe.StartsWith("NFe") ? chNFe.Substring(3) : chNFe).Substring(0, 43));

                        // The length test ignores the prefix, but Remove works on the whole field.
                        // So "NFe" plus 44 characters drops its last character and keeps the
                        // prefix, and the prefixed key is what chNFe is written with.
                        if ((chNFe.StartsWith("NFe")? chNFe.Substring(3):chNFe).Length == 44)
                        {
                            chNFe = chNFe.Remove(chNFe.Length - 1);
                        }

                        chNFe += this.Engine.DigitVerifier;

                        // Writing back into the fields array makes the chNFe tag below use the
                        // rebuilt key.
                        fields[NFeCancInfBodyCommand.chNFe] = chNFe;
                    }

                    // The order of these calls fixes the element order in the output: tpAmb,
                    // xServ, chNFe, nProt, then xJust.
                    this.AddTag("xServ", fields[NFeCancInfBodyCommand.xServ], sb, AbstractTransformToXmlNFe400.NotaCancBody, "infCanc");
                    this.AddTag("chNFe", fields[NFeCancInfBodyCommand.chNFe], sb, AbstractTransformToXmlNFe400.NotaCancBody, "infCanc");
                    this.AddTag("nProt", fields[NFeCancInfBodyCommand.nProt], sb, AbstractTransformToXmlNFe400.NotaCancBody, "infCanc");
                    this.AddTag("xJust", fields[NFeCancInfBodyCommand.xJust], sb, AbstractTransformToXmlNFe400.NotaCancBody, "infCanc");
                }
            }
            catch (IndexOutOfRangeException itor)
            {
                // A line shorter than six fields fails at the xJust read at the latest, after
                // earlier tags may already have been passed to AddTag.
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCancBody,
                                    "<infCanc>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCancBody,
                                    "<infCanc>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
