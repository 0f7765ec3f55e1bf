// Stand-in for the SEFAZ web services: the answers of the NF-e, CT-e and MDF-e services, computed
// from each request and from what this stand-in authorised before (kept in memory).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace SefazStandIn
{
    public class SefazRules
    {
        private const string VerAplic = "SEFAZ-STANDIN";

        /// <summary>One document family: NFe, CTe or MDFe.</summary>
        private class Family
        {
            public string Name, Ns, Inf, Ch, Label;
        }

        private static readonly Family NFe = new Family { Name = "NFe", Ns = "http://www.portalfiscal.inf.br/nfe", Inf = "infNFe", Ch = "chNFe", Label = "NF-e" };
        private static readonly Family CTe = new Family { Name = "CTe", Ns = "http://www.portalfiscal.inf.br/cte", Inf = "infCte", Ch = "chCTe", Label = "CT-e" };
        private static readonly Family MDFe = new Family { Name = "MDFe", Ns = "http://www.portalfiscal.inf.br/mdfe", Inf = "infMDFe", Ch = "chMDFe", Label = "MDF-e" };

        private class Document
        {
            public Family Family;
            public string Key, Prot, ProtXml;
            public int Status;
        }

        /// <summary>
        /// Authorisations live only in this process's memory. After a restart every key is
        /// forgotten, so a document sent again is authorised anew instead of being rejected as a
        /// duplicate as SEFAZ would.
        /// </summary>
        private readonly Dictionary<string, Document> _documents = new Dictionary<string, Document>();
        private readonly Dictionary<string, List<string>> _receipts = new Dictionary<string, List<string>>();
        private long _sequence;

        /// <summary>Answers the request document with the service's return document.</summary>
        public string Answer(XmlElement request)
        {
            var family = request.NamespaceURI.EndsWith("/cte") ? CTe : request.NamespaceURI.EndsWith("/mdfe") ? MDFe : NFe;
            switch (request.LocalName)
            {
                case "enviNFe":
                case "enviCTe":
                case "enviMDFe":
                    return Batch(request, family);
                case "CTe":
                case "MDFe":
                    // Synchronous reception: one document, answered at once; a CT-e's answer carries its protocol's status.
                    var tpAmb = Text(request, "tpAmb") ?? "2";
                    var prot = Authorise(request, family, tpAmb);
                    var protDoc = Parse(prot);
                    return Ret(request, family, Tag("tpAmb", tpAmb) + Tag("verAplic", VerAplic)
                        + (family == CTe ? Tag("cStat", Text(protDoc, "cStat")) + Tag("xMotivo", Text(protDoc, "xMotivo")) : Tag("cStat", "104") + Tag("xMotivo", "Lote processado"))
                        + Tag("cUF", Text(request, "cUF")) + Tag("dhRecbto", Now()) + prot);
                case "consReciNFe":
                case "consReciCTe":
                case "consReciMDFe":
                    return Receipt(request, family);
                case "consSitNFe":
                case "consSitCTe":
                case "consSitMDFe":
                    return Situation(request, family);
                case "consStatServ":
                case "consStatServCte":
                case "consStatServMDFe":
                    // The status service always answers 107 (in operation). The real service can
                    // also report that it is stopped.
                    return Ret(request, family, Tag("tpAmb", Text(request, "tpAmb")) + Tag("verAplic", VerAplic) + Tag("cStat", "107")
                        + Tag("xMotivo", "Serviço em Operação") + Tag("cUF", Text(request, "cUF")) + Tag("dhRecbto", Now()) + Tag("tMed", "1"));
                case "envEvento":
                    var events = request.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "evento").ToList();
                    return Ret(request, family, Tag("idLote", Text(request, "idLote")) + Tag("tpAmb", Text(request, "tpAmb")) + Tag("verAplic", VerAplic)
                        + Tag("cOrgao", Text(request, "cOrgao")) + Tag("cStat", "128") + Tag("xMotivo", "Lote de Evento Processado")
                        + string.Concat(events.Select(e => "<retEvento versao=\"" + e.GetAttribute("versao") + "\">" + Event(e, family) + "</retEvento>")));
                case "eventoCTe":
                case "eventoMDFe":
                    return Ret(request, family, Event(request, family));
                case "inutNFe":
                case "inutCTe":
                    return Nullify(request, family);
                case "ConsCad":
                    var infCons = SefazServer.Child(request, "infCons");
                    var ids = string.Concat(new[] { "CNPJ", "CPF", "IE" }.Where(n => SefazServer.Child(infCons, n) != null).Select(n => Tag(n, Text(infCons, n))));
                    // Any CNPJ, CPF or IE is answered as one registered, active taxpayer (cSit 1)
                    // without any lookup. The real registry query can answer that the taxpayer is
                    // not found.
                    return Ret(request, family, "<infCons>" + Tag("verAplic", VerAplic) + Tag("cStat", "111") + Tag("xMotivo", "Consulta cadastro com uma ocorrência")
                        + Tag("UF", Text(infCons, "UF")) + ids + Tag("dhCons", Now()) + "<infCad>" + ids + Tag("UF", Text(infCons, "UF")) + Tag("cSit", "1") + "</infCad></infCons>");
                case "distDFeInt":
                case "mdfeConsultaDFe":
                    var nsu = Text(request, "ultNSU") ?? Text(request, "NSU") ?? "000000000000000";
                    // Distribution always answers 137 (no document found) and echoes the asked NSU
                    // as both ultNSU and maxNSU. The real service returns the documents stored for
                    // the interested party when there are any.
                    return Ret(request, family, Tag("tpAmb", Text(request, "tpAmb")) + Tag("verAplic", VerAplic) + Tag("cStat", "137")
                        + Tag("xMotivo", "Nenhum documento localizado") + Tag("dhResp", Now()) + Tag("ultNSU", nsu) + Tag("maxNSU", nsu));
                case "consMDFeNaoEnc":
                    var cnpj = Text(request, "CNPJ");
                    var open = _documents.Values.Where(d => d.Family == MDFe && d.Status == 100 && d.Key.Substring(6, 14) == cnpj).ToList();
                    return Ret(request, family, Tag("tpAmb", Text(request, "tpAmb")) + Tag("verAplic", VerAplic)
                        + (open.Count > 0 ? Tag("cStat", "111") + Tag("xMotivo", "Consulta não encerrados localizou MDF-e nessa situação")
                                          : Tag("cStat", "112") + Tag("xMotivo", "Consulta não encerrados não localizou MDF-e nessa situação"))
                        + Tag("cUF", Text(request, "cUF") ?? "") + string.Concat(open.Select(d => "<infMDFe>" + Tag("chMDFe", d.Key) + Tag("nProt", d.Prot) + "</infMDFe>")));
                case "ListaSolicitacoes":
                    return Recopi(request);
                default:
                    throw new NotSupportedException("Serviço não atendido pelo substituto do SEFAZ: " + request.LocalName);
            }
        }

        private string Batch(XmlElement request, Family family)
        {
            var documents = request.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == family.Name).ToList();
            var tpAmb = documents.Select(d => Text(d, "tpAmb")).FirstOrDefault() ?? "2";
            var cUF = documents.Select(d => Text(d, "cUF")).FirstOrDefault() ?? "";
            var head = Tag("tpAmb", tpAmb) + Tag("verAplic", VerAplic);
            if (documents.Count == 0)
                return Ret(request, family, head + Tag("cStat", "225") + Tag("xMotivo", "Rejeição: Falha no Schema XML do lote de " + family.Label) + Tag("cUF", cUF) + Tag("dhRecbto", Now()));

            var prots = documents.Select(d => Authorise(d, family, tpAmb)).ToList();
            if (family == NFe && Text(request, "indSinc") == "1")
                return Ret(request, family, head + Tag("cStat", "104") + Tag("xMotivo", "Lote processado") + Tag("cUF", cUF) + Tag("dhRecbto", Now()) + string.Concat(prots));

            var nRec = cUF + "1" + (++_sequence).ToString("D12");
            _receipts[nRec] = prots;
            return Ret(request, family, head + Tag("cStat", "103") + Tag("xMotivo", "Lote recebido com sucesso") + Tag("cUF", cUF) + Tag("dhRecbto", Now())
                + "<infRec>" + Tag("nRec", nRec) + Tag("tMed", "1") + "</infRec>");
        }

        /// <summary>Checks one document (access key and its check digit, signature, duplicity) and authorises it.</summary>
        private string Authorise(XmlElement document, Family family, string tpAmb)
        {
            var inf = SefazServer.Child(document, family.Inf);
            var id = inf == null ? "" : inf.GetAttribute("Id");
            var key = id.StartsWith(family.Name) ? id.Substring(family.Name.Length) : id;
            string cStat, xMotivo, prot = null;
            // Only the key's form stands in for schema validation here. The real service validates
            // the whole document against its XML schema and many business rules, so rejections
            // other than 225, 236, 297, 298 and 204 never come from this stub.
            if (!Regex.IsMatch(key, "^[0-9]{44}$"))
            {
                cStat = "225"; xMotivo = "Rejeição: Falha no Schema XML do " + family.Label;
            }
            else if (CheckDigit(key.Substring(0, 43)) != key[43] - '0')
            {
                cStat = "236"; xMotivo = "Rejeição: Chave de Acesso com dígito verificador inválido";
            }
            else if (!SignatureValid(document, id, out cStat, out xMotivo))
            {
            }
            else if (_documents.ContainsKey(key))
            {
                cStat = "204"; xMotivo = "Rejeição: Duplicidade de " + family.Label;
            }
            else
            {
                cStat = "100"; xMotivo = "Autorizado o uso " + (family == NFe ? "da " : "do ") + family.Label;
                prot = NewProt(key);
            }

            var digest = document.GetElementsByTagName("DigestValue", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().Select(e => e.InnerText).FirstOrDefault();
            var protXml = "<prot" + family.Name + " versao=\"" + (inf != null && inf.HasAttribute("versao") ? inf.GetAttribute("versao") : document.GetAttribute("versao")) + "\"><infProt>"
                + Tag("tpAmb", tpAmb) + Tag("verAplic", VerAplic) + Tag(family.Ch, key) + Tag("dhRecbto", Now())
                + (prot == null ? "" : Tag("nProt", prot) + Tag("digVal", digest)) + Tag("cStat", cStat) + Tag("xMotivo", xMotivo) + "</infProt></prot" + family.Name + ">";
            if (prot != null)
                _documents[key] = new Document { Family = family, Key = key, Prot = prot, ProtXml = protXml, Status = 100 };
            return protXml;
        }

        private string Receipt(XmlElement request, Family family)
        {
            var nRec = Text(request, "nRec");
            List<string> prots;
            // A known receipt is always answered as already processed (104). The real service can
            // still answer that the batch is being processed.
            var found = nRec != null && _receipts.TryGetValue(nRec, out prots);
            return Ret(request, family, Tag("tpAmb", Text(request, "tpAmb")) + Tag("verAplic", VerAplic) + Tag("nRec", nRec)
                + (found ? Tag("cStat", "104") + Tag("xMotivo", "Lote processado") : Tag("cStat", "106") + Tag("xMotivo", "Rejeição: Lote não localizado"))
                + Tag("cUF", nRec == null || nRec.Length < 2 ? "" : nRec.Substring(0, 2)) + Tag("dhRecbto", Now())
                + (found ? string.Concat(_receipts[nRec]) : ""));
        }

        private string Situation(XmlElement request, Family family)
        {
            var key = Text(request, family.Ch);
            Document document;
            var status = key != null && _documents.TryGetValue(key, out document) ? document : null;
            string cStat, xMotivo;
            if (status == null)
            {
                cStat = "217"; xMotivo = "Rejeição: " + family.Label + " não consta na base de dados da SEFAZ";
            }
            else
            {
                cStat = status.Status.ToString();
                xMotivo = status.Status == 100 ? "Autorizado o uso " + (family == NFe ? "da " : "do ") + family.Label
                    : status.Status == 132 ? "Encerramento de " + family.Label + " homologado"
                    : "Cancelamento de " + family.Label + " homologado";
            }
            return Ret(request, family, Tag("tpAmb", Text(request, "tpAmb")) + Tag("verAplic", VerAplic) + Tag("cStat", cStat) + Tag("xMotivo", xMotivo)
                + Tag("cUF", key == null || key.Length < 2 ? "" : key.Substring(0, 2)) + Tag("dhRecbto", Now()) + Tag(family.Ch, key)
                + (status == null ? "" : status.ProtXml));
        }

        /// <summary>Registers one event: cancellation (110111) and closing (110112) need an authorised document.</summary>
        private string Event(XmlElement evento, Family family)
        {
            var inf = SefazServer.Child(evento, "infEvento");
            var key = Text(inf, family.Ch);
            var tpEvento = Text(inf, "tpEvento");
            Document document;
            _documents.TryGetValue(key ?? "", out document);
            string cStat, xMotivo, prot = null;
            // Event types other than 110111 and 110112 are registered with 135 without any rule of
            // their own. Cancellation has no deadline here, and the sequence number is not
            // checked, whereas SEFAZ applies both.
            if (!SignatureValid(evento, inf == null ? "" : inf.GetAttribute("Id"), out cStat, out xMotivo))
            {
            }
            else if (document == null)
            {
                cStat = "217"; xMotivo = "Rejeição: " + family.Label + " não consta na base de dados da SEFAZ";
            }
            else if ((tpEvento == "110111" || tpEvento == "110112") && document.Status != 100)
            {
                cStat = "218"; xMotivo = "Rejeição: " + family.Label + " já está " + (document.Status == 132 ? "encerrado" : "cancelado") + " na base de dados da SEFAZ";
            }
            else if (tpEvento == "110111" && Text(inf, "nProt") != document.Prot)
            {
                cStat = "222"; xMotivo = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
            }
            else
            {
                cStat = "135"; xMotivo = "Evento registrado e vinculado a " + family.Label;
                prot = NewProt(key);
                if (tpEvento == "110111")
                    document.Status = 101;
                else if (tpEvento == "110112")
                    document.Status = 132;
            }
            return "<infEvento>" + Tag("tpAmb", Text(inf, "tpAmb")) + Tag("verAplic", VerAplic) + Tag("cOrgao", Text(inf, "cOrgao")) + Tag("cStat", cStat)
                + Tag("xMotivo", xMotivo) + Tag(family.Ch, key) + Tag("tpEvento", tpEvento) + Tag("nSeqEvento", Text(inf, "nSeqEvento"))
                + Tag("dhRegEvento", Now()) + (prot == null ? "" : Tag("nProt", prot)) + "</infEvento>";
        }

        private string Nullify(XmlElement request, Family family)
        {
            var inf = SefazServer.Child(request, "infInut");
            var first = family == NFe ? "nNFIni" : "nCTIni";
            var last = family == NFe ? "nNFFin" : "nCTFin";
            int ini = 0, fin = 0, serie;
            string cStat, xMotivo;
            // The Id is "ID" + cUF + ano (NF-e only) + CNPJ + mod + serie (3) + first and last numbers (9 each), and it is signed.
            var valid = int.TryParse(Text(inf, first), out ini) && int.TryParse(Text(inf, last), out fin) && ini <= fin && int.TryParse(Text(inf, "serie"), out serie)
                && inf.GetAttribute("Id") == "ID" + Text(inf, "cUF") + (family == NFe ? Text(inf, "ano") : "") + Text(inf, "CNPJ") + Text(inf, "mod") + serie.ToString("000") + ini.ToString("000000000") + fin.ToString("000000000");
            // Only the range's form, its order and the Id are checked. The requested numbers are
            // not compared with documents this stub authorised, unlike SEFAZ, which refuses to
            // nullify numbers already used.
            if (!valid)
            {
                cStat = "225"; xMotivo = "Rejeição: Falha no Schema XML da inutilização";
            }
            else if (SignatureValid(request, inf.GetAttribute("Id"), out cStat, out xMotivo))
            {
                cStat = "102"; xMotivo = "Inutilização de número homologado";
            }
            var echo = string.Concat(new[] { "cUF", "ano", "CNPJ", "mod", "serie", first, last }.Select(n => Tag(n, Text(inf, n))));
            return Ret(request, family, "<infInut>" + Tag("tpAmb", Text(inf, "tpAmb")) + Tag("verAplic", VerAplic) + Tag("cStat", cStat) + Tag("xMotivo", xMotivo)
                + echo + Tag("dhRecbto", Now()) + (cStat == "102" ? Tag("nProt", NewProt(Text(inf, "cUF") ?? "00")) : "") + "</infInut>");
        }

        /// <summary>
        /// Only the cryptographic signature is verified, against the key carried in the Signature
        /// element itself. The certificate's chain and validity, and whether its holder is the
        /// issuer, are not checked, all of which SEFAZ checks.
        /// </summary>
        private static bool SignatureValid(XmlElement signed, string id, out string cStat, out string xMotivo)
        {
            cStat = xMotivo = null;
            var signature = signed.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Signature" && e.NamespaceURI == SignedXml.XmlDsigNamespaceUrl);
            if (signature == null)
            {
                cStat = "298"; xMotivo = "Rejeição: Assinatura difere do padrão do Sistema";
                return false;
            }
            // Checked on the signed element alone, as it was signed, out of the envelope's namespaces.
            var alone = new XmlDocument { PreserveWhitespace = true };
            alone.LoadXml(signed.OuterXml);
            var xml = new SignedXml(alone);
            xml.LoadXml((XmlElement)alone.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            var reference = xml.SignedInfo.References.OfType<Reference>().FirstOrDefault();
            if (reference == null || reference.Uri != "#" + id || !xml.CheckSignature())
            {
                cStat = "297"; xMotivo = "Rejeição: Assinatura difere do calculado";
                return false;
            }
            return true;
        }

        /// <summary>RECOPI (immune paper): a request whose origin and destination CNPJs are valid gets a control code, another its error.</summary>
        private string Recopi(XmlElement request)
        {
            var answers = request.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Solicitacao").Select(s =>
                new[] { "CNPJOrigem", "CNPJDestino" }.All(n => CnpjValid(Text(s, n)))
                    ? "<Solicitacao>" + Tag("IdInterno", Text(s, "IdInterno")) + Tag("CodigoControle", (++_sequence).ToString("D12")) + "</Solicitacao>"
                    : "<Solicitacao>" + Tag("IdInterno", Text(s, "IdInterno")) + Tag("ErroStatus", "2") + Tag("ErroDescricao", "CNPJ inválido") + "</Solicitacao>");
            return Tag("SolicitarOperacaoLoteResult", "<ListaSolicitacoes xmlns=\"" + request.NamespaceURI + "\">" + string.Concat(answers) + "</ListaSolicitacoes>");
        }

        private static bool CnpjValid(string cnpj)
        {
            return cnpj != null && Regex.IsMatch(cnpj, "^[0-9]{14}$") && CheckDigit(cnpj.Substring(0, 12)) == cnpj[12] - '0' && CheckDigit(cnpj.Substring(0, 13)) == cnpj[13] - '0';
        }

        /// <summary>Access key check digit: modulo 11 with weights 2 to 9 from the right.</summary>
        private static int CheckDigit(string digits)
        {
            int sum = 0, weight = 2;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                sum += (digits[i] - '0') * weight;
                weight = weight == 9 ? 2 : weight + 1;
            }
            var dv = 11 - sum % 11;
            return dv >= 10 ? 0 : dv;
        }

        private string NewProt(string key)
        {
            return "1" + key.Substring(0, 2) + DateTime.Now.ToString("yy") + (++_sequence).ToString("D10");
        }

        private static XmlElement Parse(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        private static string Ret(XmlElement request, Family family, string content)
        {
            var name = "ret" + char.ToUpperInvariant(request.LocalName[0]) + request.LocalName.Substring(1);
            var versao = request.HasAttribute("versao") ? request.GetAttribute("versao") : request.SelectSingleNode(".//@versao")?.Value;
            return "<" + name + " xmlns=\"" + family.Ns + "\" versao=\"" + versao + "\">" + content + "</" + name + ">";
        }

        private static string Text(XmlNode parent, string localName)
        {
            if (parent == null)
                return null;
            var node = parent.SelectSingleNode(".//*[local-name()='" + localName + "']");
            return node == null ? null : node.InnerText;
        }

        private static string Tag(string name, string value)
        {
            return value == null ? "" : "<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">";
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }
    }
}
