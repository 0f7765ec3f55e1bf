/*
 * Opens a <DI> element from the first line of Data and writes fields 1–11 into it, leaving the
 * element open for NFeDetProdDIFooterCommand to close. Most fields go through AddTag with section
 * NotaDetDI. vAFRMM, UFTerceiro and the document number use AddOptionalTag instead. Field 9 is
 * written as either CNPJ or CPF depending on its length. Exceptions while writing are recorded
 * through Engine.CreateError and swallowed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetProdDIHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split record. cExportador at index 11 means a complete line has 12
        /// fields.
        /// </summary>
        private static readonly int nDI = 1,
            dDI = 2,
            xLocDesemb = 3,
            UFDesemb = 4,
            dDesemb = 5,
            tpViaTransp = 6,
            vAFRMM = 7,
            tpIntermedio = 8,
            cnpjCpf = 9,
            UFTerceiro = 10,
            cExportador = 11;

        public NFeDetProdDIHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<DI>");
                string[] arr = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("nDI", arr[nDI], sb, NotaDetDI, "<DI>");
                    AddTag("dDI", arr[dDI], sb, NotaDetDI, "<DI>");
                    AddTag("xLocDesemb", arr[xLocDesemb], sb, NotaDetDI, "<DI>");
                    AddTag("UFDesemb", arr[UFDesemb], sb, NotaDetDI, "<DI>");
                    AddTag("dDesemb", arr[dDesemb], sb, NotaDetDI, "<DI>");
                    AddTag("tpViaTransp", arr[tpViaTransp], sb, NotaDetDI, "<DI>");
                    // vAFRMM is optional but still indexed here, so the line must contain field 7
                    // even when that field is empty.
                    AddOptionalTag("vAFRMM", arr[vAFRMM], sb);
                    AddTag("tpIntermedio", arr[tpIntermedio], sb, NotaDetDI, "<DI>");

                    // Length alone picks the tag. A 14-character value gives CNPJ, an 11-character
                    // value gives CPF, and an empty field also takes the CPF branch.
                    if (arr[cnpjCpf].Length > 11)
                        AddOptionalTag("CNPJ", arr, cnpjCpf, sb);
                    else
                        AddOptionalTag("CPF", arr, cnpjCpf, sb);

                    AddOptionalTag("UFTerceiro", arr[UFTerceiro], sb);
                    // This is the last field read. A line with only 11 fields fails here after the
                    // earlier tags have already been appended to sb.
                    AddTag("cExportador", arr[cExportador], sb, NotaDetDI, "<DI>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // No finally closes <DI> here, so only the footer command closes the element,
                    // whether or not this catch ran.
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetDI,
                        "<DI>",
                        "",
                        "Faltou campos necessários",
                        e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetDI,
                        "<DI>",
                        "",
                        "Erro não identificado",
                        e.Message));
                }
            }
        }
    }
}
