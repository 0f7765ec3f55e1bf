/*
 * Writes an ICMSST element from the first line of Data, mapping numbered columns of the separated
 * record to child tags through the AddTag helpers inherited from AbstractTransformToXmlNFe400.
 * Tags come out in call order, not column order: pST and vICMSSubstituto land between vBCSTRet and
 * vICMSSTRet, and the FCP group sits before vBCSTDest. Length checks guard the columns from pST
 * onward, so shorter records still convert. A missing required column raises
 * IndexOutOfRangeException and becomes a TransformError, and the closing tag is always appended in
 * finally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcmsSTCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions in the split record; column 0 is never read, and this numbering is the
        /// column order, not the output order.
        /// </summary>
        private static readonly int orig = 1;
        private static readonly int CST = 2;
        private static readonly int vBCSTRet = 3;
        private static readonly int vICMSSTRet = 4;
        private static readonly int vBCSTDest = 5;
        private static readonly int vICMSSTDest = 6;
        private static readonly int vBCFCPSTRet = 7;
        private static readonly int pFCPSTRet = 8;
        private static readonly int vFCPSTRet = 9;
        private static readonly int pST = 10;
        private static readonly int vICMSSubstituto = 11;
        private static readonly int pRedBCEfet = 12;
        private static readonly int vBCEfet = 13;
        private static readonly int pICMSEfet = 14;
        private static readonly int vICMSEfet = 15;

        public NFeDetImpostoIcmsIcmsSTCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<ICMSST>");

                var line = reader.ReadLine();
                // Split runs outside try, so a failure here is not recorded as a TransformError
                // and leaves ICMSST open.
                var value = line.Split(Separator);

                try
                {
                    // Código da origem da mercadoria 
                    AddTag("orig", value[orig], sb, NotaDetImpostoICMSST, "<ICMSST>");
                    // Tributação do ICMS 
                    AddTag("CST", value[CST], sb, NotaDetImpostoICMSST, "<ICMSST>");
                    // Valor da BC do ICMS ST retido na UF remetente
                    AddTag("vBCSTRet", value[vBCSTRet], sb, NotaDetImpostoICMSST, "<ICMSST>");

                    // A record of exactly 11 columns (indices 0 to 10) includes pST but skips
                    // vICMSSubstituto, which needs 12.
                    if (value.Length > pST)
                    {
                        AddOptionalTag("pST", value[pST], sb);
                    }

                    // Valor do ICMS próprio do Substituto cobrado em operação anterior
                    if (value.Length > vICMSSubstituto)
                    {
                        AddOptionalTag("vICMSSubstituto", value[vICMSSubstituto], sb);
                    }

                    // Valor do ICMS ST retido na UF remetente 
                    AddTag("vICMSSTRet", value[vICMSSTRet], sb, NotaDetImpostoICMSST, "<ICMSST>");

                    // Grupo do FCP retido anteriormente por ST
                    if (value.Length > vBCFCPSTRet)
                    {
                        // This try discards any exception the FCP group throws, so the exception
                        // reaches neither outer handler and vBCSTDest and the later tags are still
                        // written.
                        try
                        {
                            // Each Tag receives the whole value array and its column index rather
                            // than the column text, so this call site does no indexing itself.
                            AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS00, "<ICMSST>", new Tag[]
                            {
                                new Tag("vBCFCPSTRet", value, vBCFCPSTRet, false),
                                new Tag("pFCPSTRet", value, pFCPSTRet, false),
                                new Tag("vFCPSTRet", value, vFCPSTRet, false)
                            });
                        }
                        catch
                        {
                        }
                    }

                    // Valor da BC do ICMS ST da UF destino
                    AddTag("vBCSTDest", value[vBCSTDest], sb, NotaDetImpostoICMSST, "<ICMSST>");
                    // Valor do ICMS ST da UF destino
                    AddTag("vICMSSTDest", value[vICMSSTDest], sb, NotaDetImpostoICMSST, "<ICMSST>");

                    // Grupo do ICMS efetivo
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMSST, "<ICMSST>", new Tag[]
                    {
                        new Tag("pRedBCEfet", value, pRedBCEfet, false),
                        new Tag("vBCEfet", value, vBCEfet, false),
                        new Tag("pICMSEfet", value, pICMSEfet, false),
                        new Tag("vICMSEfet", value, vICMSEfet, false)
                    });
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Reached when a required column such as vICMSSTDest is absent; tags written
                    // before the failing one stay in sb.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSST, "<ICMSST>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSST, "<ICMSST>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // Runs after either handler, so the element is closed even when the body
                    // stopped early.
                    sb.Append("</ICMSST>");
                }
            }
        }
    }
}
