/*
 * Builds the SoapVO that carries a CT-e or MDF-e request. The requested web service kind selects
 * the case that wraps the document XML in a SOAP envelope, using the endpoint and header values
 * from the connection, extracts the document key and sets the process type. Both builders share
 * the same preamble: the CNPJ and branch kind come from the job or, when there is no job, from the
 * first consult item. The consult items are embedded as the XML summary produced by
 * GenerateSoapXml. Synchronous kinds compress the document into Base64 before enveloping it,
 * instead of passing the XML text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.Utilities.SOAP;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using System.Text;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Util
{
    public class SoapHelper
    {
        public static SoapVO GenerateSoapObjectCTe(WSKindEnum WSKind, TorrelioJobVO job, XDocument xDoc, CteConnectionVO connection, List<ConsultItemVO> consultItems)
        {
            var soapXmlGenerator = new SoapXmlGenerator();

            // With a null job, consultItems must hold at least one item or the [0] index throws.
            // GenerateSoapXml is called for every kind, so consultItems must not be null either.
            var soapObject = new SoapVO()
            {
                Cnpj = job != null ? job.GetCnpjFromJobName : consultItems[0].DfeConsultCNPJ,
                TipoFilial = job != null ? Convert.ToInt16(job.kind) : Convert.ToInt16(consultItems[0].KindJob),
                Xml = GenerateSoapXml(consultItems)
            };

            // A kind not listed here returns the object with Envelope, Chave and TipoProcesso left
            // unset.
            switch (WSKind)
            {
                case WSKindEnum.CTeReceipt: // Efetuar Envio
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapCTe(xDoc.ToString(), connection.uf, connection.cteReceipt, connection.CabReceipt);
                        // The null-conditional chain stops at the first missing element or
                        // attribute and leaves Chave null instead of throwing;
                        // RemoveDocumentKeyPrefix is then not called.
                        soapObject.Chave = xDoc
                            .FindElement("infCTe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Autorizacao;
                    }

                    break;

                case WSKindEnum.CTeRegress: // Regressar Envio
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapCTe(xDoc.ToString(), connection.uf, connection.cteRegress, connection.CabRegress);
                        soapObject.Chave = xDoc
                            .FindElement("infCTe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        // Same envelope shape as the receipt case, but with the regress endpoint
                        // and header, tagged RetornoAutorizacao.
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.RetornoAutorizacao;
                    }
                    break;
                case WSKindEnum.CTeSynchronous:
                    {
                        // The document is compressed into Base64 with "enviCTe" as the element
                        // name. The synchronous envelope takes only that payload and the
                        // synchronous endpoint, with no state code or header.
                        var base64 = Compression.GenerateSincBase64Xml(xDoc, "enviCTe");

                        soapObject.Envelope = soapXmlGenerator.GenerateSoapSynchronousCTe(base64, connection.CteSynchronous);
                        soapObject.Chave = xDoc
                            .FindElement("infCte")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Autorizacao;
                    }
                    break;
                case WSKindEnum.CTeConsultation: // Consultar Envio
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapCTe(xDoc.ToString(), connection.uf, connection.cteConsultation, connection.CabConsultation);
                        // Here the key is the text of the chCTe element reduced to digits, and the
                        // element is read without a null-conditional.
                        soapObject.Chave = xDoc.FindElement("chCTe").Value.OnlyNumerics();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Consulta;
                    }
                    break;
                case WSKindEnum.CTeNullify: // Inutilização
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapCTe(xDoc.ToString(), connection.uf, connection.cteNullify, connection.CabNullify);
                        soapObject.Chave = xDoc
                            .FindElement("infInut")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Inutilizacao;
                    }
                    break;
                case WSKindEnum.CTeReceiptEvents: // Eventos
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapCTe(xDoc.ToString(), connection.uf, connection.cteReceiptEvents, connection.CabReceiptEvents);
                        // With the null-conditional here, a missing chCTe leaves Chave null.
                        soapObject.Chave = xDoc.FindElement("chCTe")?.Value.OnlyNumerics();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Evento;
                    }
                    break;
                case WSKindEnum.CTeDistributionDFe:
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapCTe(xDoc.ToString(), connection.uf, connection.cteDFeConsultation, connection.CabDFeConsultation);
                        soapObject.Chave = xDoc
                            .FindElement("infCTe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        // Distribution requests take the key from the infCTe Id, as a receipt
                        // does, but are tagged DFe.
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.DFe;
                    }
                    break;

            }

            return soapObject;
        }

        /// <summary>
        /// Serializes each consult item as an Item element under an XML root and writes flags as
        /// the strings "true" or "false". An empty list yields a declaration and an empty root.
        /// </summary>
        public static string GenerateSoapXml(List<ConsultItemVO> consultItems)
        {
            var strConsultas = string.Empty;
            using (var stream = new System.IO.MemoryStream())
            {
                using (var xtw = new System.Xml.XmlTextWriter(stream, Encoding.UTF8))
                {
                    xtw.WriteStartDocument();
                    xtw.WriteStartElement("XML");

                    foreach (var consultItem in consultItems)
                    {
                        xtw.WriteStartElement("Item");
                        // A null key writes an empty chave element.
                        xtw.WriteElementString("chave", consultItem.Key?.RemoveDocumentKeyPrefix());
                        // contingencia is "false" when the key is null, or when the character at
                        // index 34 of the prefix-stripped key is "1"; otherwise it is "true". A
                        // key shorter than 35 characters makes Substring throw.
                        xtw.WriteElementString("contingencia", (consultItem.Key == null ? "false" : consultItem.Key?.RemoveDocumentKeyPrefix()?.Substring(34,1) == "1" ? "false" : "true"));
                        // A missing event type is written as "0".
                        xtw.WriteElementString("evento", consultItem.TpEvent ?? "0");
                        // The boolean is written as lowercase text rather than through ToString,
                        // which would give "True" or "False".
                        xtw.WriteElementString("rangeInutilizacao", !consultItem.RangeNullify ? "false" : "true");
                        xtw.WriteElementString("identificador", consultItem.Identifier);
                        xtw.WriteElementString("nomeArquivo", consultItem.FileName);
                        xtw.WriteEndElement();
                    }                    

                    xtw.WriteEndElement();
                    xtw.WriteEndDocument();

                    // Flushing pushes the writer's buffered output into the stream before it is
                    // read back.
                    xtw.Flush();

                    xtw.Flush();

                    // With Encoding.UTF8 the writer emits a byte order mark; with detection
                    // enabled, the reader consumes it instead of leaving it at the start of the
                    // returned string.
                    var streamReader = new System.IO.StreamReader(stream, Encoding.UTF8, true);
                    // The writer leaves the stream position at the end, so it must be rewound or
                    // ReadToEnd returns nothing.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);

                    strConsultas += streamReader.ReadToEnd();
                }
            }

            return strConsultas;
        }

        /// <summary>
        /// MDF-e counterpart of GenerateSoapObjectCTe, with the same preamble and preconditions.
        /// Each envelope call also receives whether to include a SOAP header, which is the inverse
        /// of DontUseSoapHeader.
        /// </summary>
        public static SoapVO GenerateSoapObjectMDFe(WSKindEnum WSKind, TorrelioJobVO job, XDocument xDoc, MdfeConnectionVO connection, List<ConsultItemVO> consultItems)
        {
            var soapXmlGenerator = new SoapXmlGenerator();

            var soapObject = new SoapVO()
            {
                Cnpj = job != null ? job.GetCnpjFromJobName : consultItems[0].DfeConsultCNPJ,
                TipoFilial = job != null ? Convert.ToInt16(job.kind) : Convert.ToInt16(consultItems[0].KindJob),
                Xml = GenerateSoapXml(consultItems)
            };

            switch (WSKind)
            {
                case WSKindEnum.MDFeReceipt: // Efetuar Envio
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapMDFe(xDoc.ToString(), connection.Uf, connection.MdfeReceipt, connection.CabReceipt, !connection.DontUseSoapHeader);
                        soapObject.Chave = xDoc
                            .FindElement("infMDFe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Autorizacao;
                    }
                    break;
                case WSKindEnum.MDFeSynchronous:
                    {
                        // The payload is compressed into Base64 with "MDFe" as the element name.
                        // This kind is tagged AutorizacaoSinc, where the CT-e synchronous case
                        // uses Autorizacao.
                        var base64 = Compression.GenerateSincBase64Xml(xDoc, "MDFe");
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapSynchronousMDFe(base64, connection.MdfeSynchronous);
                        soapObject.Chave = xDoc
                            .FindElement("infMDFe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.AutorizacaoSinc;
                    }
                    break;
                case WSKindEnum.MDFeRegress: // Regressar Envio
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapMDFe(xDoc.ToString(), connection.Uf, connection.MdfeRegress, connection.CabRegress, !connection.DontUseSoapHeader);
                        soapObject.Chave = xDoc
                            .FindElement("infMDFe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.RetornoAutorizacao;
                    }
                    break;
                case WSKindEnum.MDFeConsultation: // Consultar Envio
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapMDFe(xDoc.ToString(), connection.Uf, connection.MdfeConsultation, connection.CabConsultation, !connection.DontUseSoapHeader);
                        // The key is read from the chMDFe text without a null-conditional, then
                        // stripped of its prefix rather than reduced to digits.
                        soapObject.Chave = xDoc.FindElement("chMDFe").Value.RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Consulta;
                    }
                    break;
                case WSKindEnum.MDFeEvent: // Eventos
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapMDFe(xDoc.ToString(), connection.Uf, connection.MdfeEvent, connection.CabEvents, !connection.DontUseSoapHeader);
                        soapObject.Chave = xDoc
                            .FindElement("chMDFe")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.Evento;
                    }
                    break;
                // This query carries no single document key, so Chave stays unset.
                case WSKindEnum.MDFeResultQueryClosed: //Evento - Consulta MDF-e não encerrados
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapMDFe(xDoc.ToString(), connection.Uf, connection.MdfeConsultNotClosed, connection.CabConsultNotClosed, !connection.DontUseSoapHeader);
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.ConsultaDocNaoEncerrados;
                    }
                    break;
                case WSKindEnum.MDFeDistributionDFe:
                    {
                        soapObject.Envelope = soapXmlGenerator.GenerateSoapMDFe(xDoc.ToString(), connection.Uf, connection.MdfeConsultDFe, connection.CabConsultDFe, !connection.DontUseSoapHeader);
                        soapObject.Chave = xDoc
                            .FindElement("infMDFe")
                            ?.FindAttribute("Id")
                            ?.Value
                            .RemoveDocumentKeyPrefix();
                        soapObject.TipoProcesso = SoapVO.TipoProcessoSoap.DFe;
                    }
                    break;
            }

            return soapObject;
        }

    }
}
