/*
 * Maps an event type value (NFe, CTe and MDFe members of EventEnum) to a dictionary from element
 * names to Portuguese display labels. One switch picks the list for the given value and fills a
 * new dictionary with Add calls, so the class keeps no state and nothing is shared between calls.
 * Besides plain field entries, some lists hold marker keys such as @FOREACH@ and @ENDFOREACH@,
 * whose value names a repeating group. The field entries added between an opening marker and its
 * closing marker belong to that group. Event values with no case get an empty dictionary.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Events {
    public static partial class EventsHelper {
        /// <summary>
        /// Returns the element-name-to-label map for tpEvento. Keys use the default comparer, which
        /// is ordinal and case-sensitive, so a key only matches an element name with exactly the
        /// same casing; for example the key "TpCTe" in the CTeEPEC list would not match "tpCTe".
        /// The method never returns null: an event value without a case still yields an empty
        /// dictionary.
        /// </summary>
        public static Dictionary<string, string> GetEventDetEventDisplayName(EventEnum tpEvento) {
            // A new dictionary is built on every call, so a caller may add, remove or change
            // entries without affecting later calls. Add throws ArgumentException on a repeated
            // key. That is why each case lists every key at most once, and why nested or sibling
            // repeating groups use numbered markers instead of repeating @FOREACH@.
            Dictionary<string, string> returnValue = new Dictionary<string, string>();

            // Each case fills the dictionary and breaks, and stacked case labels share one list.
            // There is no default branch, so an event value not listed here skips every Add and
            // the empty dictionary goes straight to the return below.
            switch (tpEvento) {
                // Every list begins with a descEvento entry, so a caller can count on that key for
                // each handled event value; the remaining keys vary by event.
                case EventEnum.NFeCCe:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("xCorrecao", "Correção");
                    returnValue.Add("xCondUso", "Condições de uso");
                    break;

                // NFeCanc, MDFeCancel and CTeCanc carry the same three keys with the same labels,
                // but they are separate cases, so changing a label in one leaves the others as
                // they are.
                case EventEnum.NFeCanc:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("xJust", "Justificativa");
                    break;

                // The four operation cases differ only in whether xJust is present:
                // NFeOperationConfirm and NFeOperationKnowledge map descEvento alone, while
                // NFeOperationNotConfirmed and NFeOperationUnknown add the justification key.
                case EventEnum.NFeOperationConfirm:
                    returnValue.Add("descEvento", "Descrição do evento");
                    break;
                case EventEnum.NFeOperationKnowledge:
                    returnValue.Add("descEvento", "Descrição do evento");
                    break;
                case EventEnum.NFeOperationNotConfirmed:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("xJust", "Justificativa");
                    break;
                case EventEnum.NFeOperationUnknown:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("xJust", "Justificativa");
                    break;
                // The NFeEPEC list is flat, with no group markers: UF, CNPJ, IE and IED sit at the
                // same level as dhEmi and the totals vNF, vICMS and vST.
                case EventEnum.NFeEPEC:
                    returnValue.Add("descEvento", "Descrição do Evento");
                    returnValue.Add("cOrgaoAutor", "Código do Autor");
                    returnValue.Add("tpAutor", "Tipo de Autor");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("dhEmi", "Data da Emissão");
                    returnValue.Add("tpNF", "Tipo do Documento Fiscal");
                    returnValue.Add("IE", "Inscrição Estadual");
                    returnValue.Add("UF", "UF do Destinatário");
                    returnValue.Add("CNPJ", "Identificador do Destinatário");
                    returnValue.Add("IED", "Inscrição Estadual do Destinatário");
                    returnValue.Add("vNF", "Valor Total da NF-e");
                    returnValue.Add("vICMS", "Valor Total do ICMS");
                    returnValue.Add("vST", "Valor Total de Substituição Tributária");
                    break;
                // The CTeEPEC list mixes plain fields with one repeating group. Markers are
                // ordinary entries whose key is the marker and whose value is the group name; here
                // both @FOREACH@ and @ENDFOREACH@ carry toma4.
                case EventEnum.CTeEPEC:
                    returnValue.Add("descEvento", "Descrição do Evento");
                    returnValue.Add("xJust", "Justificativa da contingência");
                    returnValue.Add("vICMS", "Valor Total do ICMS");
                    returnValue.Add("vICMSST", "Valor Total do ICMSST");
                    returnValue.Add("vTPrest", "Valor da prestação do serviço");
                    returnValue.Add("vCarga", "Valor da carga");
                    // Everything added between this opener and the matching @ENDFOREACH@ belongs
                    // to the toma4 group: toma, UF, CNPJ, CPF and IE. Because markers are
                    // dictionary keys, a case can hold only one unnumbered pair, and a second
                    // group would need a distinct key such as @FOREACH1@.
                    returnValue.Add("@FOREACH@", "toma4");
                    returnValue.Add("toma", "Tomador");
                    returnValue.Add("UF", "UF");
                    returnValue.Add("CNPJ", "CNPJ");
                    returnValue.Add("CPF", "CPF");
                    returnValue.Add("IE", "Inscrição Estadual");
                    returnValue.Add("@ENDFOREACH@", "toma4");
                    // Entries after the closing marker are back at the outer level of the event,
                    // so modal, UFIni, UFFim, TpCTe and dhEmi are not part of toma4.
                    returnValue.Add("modal", "Modal");
                    returnValue.Add("UFIni", "UF Início");
                    returnValue.Add("UFFim", "UF Fim");
                    returnValue.Add("TpCTe", "Tipo do CT-e");
                    returnValue.Add("dhEmi", "Data da Emissão");
                    break;
                case EventEnum.MDFeCancel:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("xJust", "Justificativa");
                    break;
                // MDFeClosing extends the cancel-style keys (descEvento, nProt, xJust) with cUF,
                // cMun and indEncPorTerceiro, all at the outer level.
                case EventEnum.MDFeClosing:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("xJust", "Justificativa");
                    returnValue.Add("cUF", "Cod Estadual");
                    returnValue.Add("cMun", "Cod Município");
                    returnValue.Add("indEncPorTerceiro", "Ind Encerramento por Terceiro");
                    break;
                case EventEnum.MDFeClosingFisco:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("tpEnc", "Tipo de encerramento");
                    returnValue.Add("xJust", "Justificativa");
                    break;
                // CPF appears in several lists with different labels, such as "CPF do Condutor"
                // here and "CPF/CNPJ/ID" for MDFeTransportPayment. This works because each call
                // fills its own dictionary, so keys only need to be unique within one case.
                case EventEnum.MDFeConductorInclusion:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("xNome", "Nome do Condutor");
                    returnValue.Add("CPF", "CPF do Condutor");
                    break;
                // MDFeTransportPayment holds two sibling repeating groups, Comp and infPrazo. They
                // use the numbered markers @FOREACH1@/@ENDFOREACH1@ and @FOREACH2@/@ENDFOREACH2@;
                // reusing one marker key for both groups would make the second Add throw
                // ArgumentException.
                case EventEnum.MDFeTransportPayment:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("qtdViagens", "Quantidade total de viagens");
                    returnValue.Add("nroViagem", "Número de referência da viagem");
                    returnValue.Add("xNome", "Responsável pelo pagamento");
                    returnValue.Add("CPF", "CPF/CNPJ/ID");
                    // Group Comp contains tpComp, vComp and xComp, which lie between @FOREACH1@
                    // and @ENDFOREACH1@; both marker values name Comp.
                    returnValue.Add("@FOREACH1@", "Comp");
                    returnValue.Add("tpComp", "Tipo do componente");
                    returnValue.Add("vComp", "Valor do componente");
                    returnValue.Add("xComp", "Descrição");
                    returnValue.Add("@ENDFOREACH1@", "Comp");
                    // vContrato through indAntecipaAdiant sit outside either group, between the
                    // end of Comp and the start of infPrazo. The order of these Add calls is what
                    // decides which fields fall inside a group, so moving a line across a marker
                    // moves that field into or out of the group.
                    returnValue.Add("vContrato", "Valor contrato");
                    returnValue.Add("indPag", "Forma de pagamento");
                    returnValue.Add("vAdiant", "Valor Adiantamento");
                    returnValue.Add("indAntecipaAdiant", "Indicador de antecipação de adiantamento");
                    // Group infPrazo contains nParcela, dVenc and vParcela. The fields added after
                    // @ENDFOREACH2@ (tpAntecip, codBanco, codAgencia, CNPJIPEF, PIX) are back at
                    // the outer level.
                    returnValue.Add("@FOREACH2@", "infPrazo");
                    returnValue.Add("nParcela", "Número da parcela");
                    returnValue.Add("dVenc", "Data de vencimento");
                    returnValue.Add("vParcela", "Valor da parcela");
                    returnValue.Add("@ENDFOREACH2@", "infPrazo");
                    returnValue.Add("tpAntecip", "Tipo de permissão em relação a antecipação das parcelas");
                    returnValue.Add("codBanco", "Banco");
                    returnValue.Add("codAgencia", "Agencia");
                    returnValue.Add("CNPJIPEF", "CNPJ instituição de pagamento");
                    returnValue.Add("PIX", "PIX");
                    break;
                // MDFePaymentAlteration uses the same keys, groups and marker numbers as
                // MDFeTransportPayment, except that it has no qtdViagens or nroViagem. Only some
                // labels differ; for example PIX maps to "Chave PIX" instead of "PIX".
                case EventEnum.MDFePaymentAlteration:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("xNome", "Razão social");
                    returnValue.Add("CPF", "CPF/CNPJ/IDESTRANGEIRO");
                    returnValue.Add("@FOREACH1@", "Comp");
                    returnValue.Add("tpComp", "Tipo do componente");
                    returnValue.Add("vComp", "Valor do componente");
                    returnValue.Add("xComp", "Descrição do componente");
                    returnValue.Add("@ENDFOREACH1@", "Comp");
                    returnValue.Add("vContrato", "Valor total do contrato");
                    returnValue.Add("indPag", "Indicador da forma de pagamento;");
                    returnValue.Add("vAdiant", "Valor do adiantamento");
                    returnValue.Add("indAntecipaAdiant", "Concordância antecipar o adiantamento");
                    returnValue.Add("@FOREACH2@", "infPrazo");
                    returnValue.Add("nParcela", "Número da parcela");
                    returnValue.Add("dVenc", "Data de vencimento da Parcela");
                    returnValue.Add("vParcela", "Valor da Parcela");
                    returnValue.Add("@ENDFOREACH2@", "infPrazo");
                    returnValue.Add("tpAntecip", "Tipo da permissão de antecipação");
                    returnValue.Add("codBanco", "Banco");
                    returnValue.Add("codAgencia", "Agência");
                    returnValue.Add("CNPJIPEF", "CNPJ instituição de pagamento");
                    returnValue.Add("PIX", "Chave PIX");
                    break;
                case EventEnum.MDFeOperationConfirm:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    break;
                case EventEnum.CTeCanc:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("xJust", "Justificativa");
                    break;
                // CTeCCe places each correction inside an infCorrecao group of four fields, with
                // xCondUso after the closing marker at the outer level. NFeCCe above has a single
                // flat xCorrecao instead.
                case EventEnum.CTeCCe:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("@FOREACH@", "infCorrecao");
                    returnValue.Add("grupoAlterado", "Grupo Alterado");
                    returnValue.Add("campoAlterado", "Campo Alterado");
                    returnValue.Add("valorAlterado", "Valor Alterado");
                    returnValue.Add("nroItemAlterado", "Número Item Alterado");
                    returnValue.Add("@ENDFOREACH@", "infCorrecao");
                    returnValue.Add("xCondUso", "Condições de uso");
                    break;
                case EventEnum.CTeMultimodal:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("xRegistro", "Informação complementar sobre o registro");
                    returnValue.Add("nDoc", "Número do documento lançado no CT-e Multimodal");
                    break;
                // Ten plain fields come first, from descEvento to ComprovanteEntrega. The
                // infEntrega group follows at the end, with chNFe as its only member.
                case EventEnum.CTeDeliveryReceipt:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("dhEntrega", "Data da entrega");
                    returnValue.Add("nDoc", "Documento do recebedor");
                    returnValue.Add("xNome", "Nome do recebedor");
                    returnValue.Add("latitude", "Latitude");
                    returnValue.Add("longitude", "Longitude");
                    returnValue.Add("hashEntrega", "Valor do Hash");
                    returnValue.Add("dhHashEntrega", "Data da geração do Hash");
                    returnValue.Add("ComprovanteEntrega", "Comprovante armazenado");
                    returnValue.Add("@FOREACH@", "infEntrega");
                    returnValue.Add("chNFe", "NFe associada");
                    returnValue.Add("@ENDFOREACH@", "infEntrega");
                    break;
                case EventEnum.CTeCancDeliveryReceipt:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("nProtCE", "Protocolo de autorização do evento cancelado");
                    break;
                case EventEnum.CTeServiceDeliveryInDisagreement:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("indDesacordoOper", "Indicador de operação em desacordo");
                    returnValue.Add("xObs", "Observações do tomador");
                    break;
                case EventEnum.CTeCancelServiceDeliveryInDisagreement:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProtEvPrestDes", "Protocolo do evento que será cancelado");
                    break;
                // Both extension-response values share this list, which nests one group inside
                // another. @FOREACH@ opens respPedido, @FOREACH1@ opens itemPedido inside it, and
                // the closers come in reverse order, @ENDFOREACH1@ before @ENDFOREACH@. Traced in
                // Add order, idPedido is outer-level, statPrazo belongs to respPedido only, and
                // numItem, statPedido and justStatus belong to itemPedido within respPedido.
                case EventEnum.NFeResponseOfRequestOfExtensionFirstTime:
                case EventEnum.NFeResponseOfRequestOfExtensionSecondTime:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("idPedido", "ID do pedido de prorrogação");
                    returnValue.Add("@FOREACH@", "respPedido");
                    returnValue.Add("statPrazo", "Identificador do cumprimento do prazo");
                    // The inner opener needs its own key because @FOREACH@ is already taken in
                    // this dictionary by the enclosing respPedido group.
                    returnValue.Add("@FOREACH1@", "itemPedido");
                    returnValue.Add("numItem", "Número do item");
                    returnValue.Add("statPedido", "Resposta do Fisco");
                    returnValue.Add("justStatus", "Justificativa da resposta");
                    returnValue.Add("@ENDFOREACH1@", "itemPedido");
                    returnValue.Add("@ENDFOREACH@", "respPedido");
                    break;
                // Both cancel-of-extension response values share this list. idPedido stays at the
                // outer level, and statCancPedido and justStatus sit between the unnumbered
                // markers.
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime:
                case EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("idPedido", "ID do pedido de prorrogação");
                    returnValue.Add("@FOREACH@", "respCancPedido");
                    returnValue.Add("statCancPedido", "Resposta do Fisco");
                    returnValue.Add("justStatus", "Justificativa da resposta");
                    returnValue.Add("@ENDFOREACH@", "respPedido");
                    break;
                // tpAutor and verAplic are outer-level entries. The itensAverbados group that
                // follows holds eight fields, from dhEmbarque to codigosEnquadramento.
                case EventEnum.NFeAverbationForExport:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("tpAutor", "Tipo do autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "itensAverbados");
                    returnValue.Add("dhEmbarque", "Data do embarque");
                    returnValue.Add("dhAverbacao", "Data da averbação");
                    returnValue.Add("nDue", "Número Identificador da Declaração Única do Comércio Exterior associada");
                    returnValue.Add("nItem", "Número do item da NF-e averbada");
                    returnValue.Add("nItemDue", "Informação do número do item na Declaração de Exportação associada a averbação");
                    returnValue.Add("qItem", "Quantidade averbada do item na unidade tributária");
                    returnValue.Add("motAlteracao", "Motivo da Alteração");
                    returnValue.Add("codigosEnquadramento", "Códigos de Enquadramento");
                    returnValue.Add("@ENDFOREACH@", "itensAverbados");
                    break;
                // The loading municipality (cMunCarrega, xMunCarrega) is added before the infDoc
                // opener, so it is outer-level. The unloading municipality fields and chNFe are
                // added after the opener, inside infDoc.
                case EventEnum.MDFeDFeInclusion:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Número do Protocolo");
                    returnValue.Add("cMunCarrega", "Código do Município de Carregamento");
                    returnValue.Add("xMunCarrega", "Nome do Município de Carregamento");
                    returnValue.Add("@FOREACH@", "infDoc");
                    returnValue.Add("cMunDescarga", "Código do Município de Descarregamento");
                    returnValue.Add("xMunDescarga", "Nome do Município de Descarregamento");
                    returnValue.Add("chNFe", "Nota Fiscal Eletrônica");
                    returnValue.Add("@ENDFOREACH@", "infDoc");
                    break;
                // A flat list with no markers, in which CNPJ and CPF each have their own key and
                // label.
                case EventEnum.NFeInterestedPlayer:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do Autor");
                    returnValue.Add("tpAutor", "Tipo de Autor");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("CNPJ", "CNPJ");
                    returnValue.Add("CPF", "CPF");
                    returnValue.Add("tpAutorizacao", "Tipo de Autorização");
                    returnValue.Add("xCondUso", "Condição de Uso");
                    break;
                // The two Suframa values share one flat list of six keys.
                case EventEnum.NFeSuframaSurvey:
                case EventEnum.NFeSuframaInternalization:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("PINe", "Número do PIN-e");
                    returnValue.Add("dVistoria", "Data de ocorrência");
                    returnValue.Add("locVistoria", "Localidade");
                    returnValue.Add("postoVistoria", "Nome do Posto");
                    returnValue.Add("xHistorico", "Histórico da ocorrência");
                    break;
                // Compared with CTeDeliveryReceipt, this list uses the keys latGPS/longGPS and
                // hashComprovante/dhHashComprovante and has no infEntrega group. The same labels
                // ("Latitude", "Valor do Hash") therefore map from different element names
                // depending on the event.
                case EventEnum.NFeDeliveryReceipt:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do Autor");
                    returnValue.Add("tpAutor", "Tipo de Autor");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("dhEntrega", "Data da entrega");
                    returnValue.Add("nDoc", "Documento do recebedor");
                    returnValue.Add("xNome", "Nome do recebedor");
                    returnValue.Add("latGPS", "Latitude");
                    returnValue.Add("longGPS", "Longitude");
                    returnValue.Add("hashComprovante", "Valor do Hash");
                    returnValue.Add("dhHashComprovante", "Data da geração do Hash");

                    break;

                // The NFe cancel-type lists here, in NFeCancelFinancialConciliation,
                // NFeCancelInsuccess and NFeGenericCancellationEvent share the key nProtEvento.
                // The CTe counterparts use event-specific keys such as nProtCE, nProtIE,
                // nProtEvPrestDes or nProtVincPgto.
                case EventEnum.NFeCancDeliveryReceipt:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do Autor");
                    returnValue.Add("tpAutor", "Tipo de Autor");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("nProtEvento", "Protocolo de autorização do evento cancelado");

                    break;
                // Only descEvento and verAplic are outer-level here. The detPag group carries
                // twelve payment fields, from indPag to UFReceb.
                case EventEnum.NFeFinancialConciliation:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("@FOREACH@", "detPag");
                    returnValue.Add("indPag", "Identificador do Pagamento");
                    returnValue.Add("tPag", "Meio de pagamento");
                    returnValue.Add("xPag", "Descrição do pagamento");
                    returnValue.Add("vPag", "Valor do pagamento");
                    returnValue.Add("dPag", "Data da captura do pagamento");
                    returnValue.Add("CNPJPag", "CNPJ do estabelecimento do pagamento");
                    returnValue.Add("UFPag", "UF estabelecimento do pagamento");
                    returnValue.Add("CNPJIF", "CNPJ da instituição financeira");
                    returnValue.Add("tBand", "Tipo da operadora de cartão");
                    returnValue.Add("cAut", "Número da autorização");
                    returnValue.Add("CNPJReceb", "CNPJ do recebedor");
                    returnValue.Add("UFReceb", "UF do  recebedor");
                    returnValue.Add("@ENDFOREACH@", "detPag");

                    break;

                case EventEnum.NFeCancelFinancialConciliation:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("nProtEvento", "Protocolo de autorização do evento cancelado");
                    break;
                // Like CTeDeliveryReceipt, this list ends with an infEntrega group holding chNFe,
                // after the attempt data, coordinates and hash fields.
                case EventEnum.CTeInsuccess:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("dhTentativaEntrega", "Data e hora da tentativa da entrega");
                    returnValue.Add("nTentativa", "Número da tentativa de entrega");
                    returnValue.Add("tpMotivo", "Motivo do insucesso");
                    returnValue.Add("xJustMotivo", "Justificativa do Motivo");
                    returnValue.Add("latitude", "Latitude");
                    returnValue.Add("longitude", "Longitude");
                    returnValue.Add("hashTentativaEntrega", "Valor do Hash");
                    returnValue.Add("dhHashTentativaEntrega", "Data da geração do Hash");
                    returnValue.Add("@FOREACH@", "infEntrega");
                    returnValue.Add("chNFe", "NFe associada");
                    returnValue.Add("@ENDFOREACH@", "infEntrega");
                    break;
                case EventEnum.CTeCancelInsuccess:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Número do Protocolo de autorização do CT-e");
                    returnValue.Add("nProtIE", "Número do Protocolo de autorização do evento a ser cancelado");
                    break;
                // A flat list whose coordinate keys are latGPS/longGPS, as in NFeDeliveryReceipt,
                // rather than the latitude/longitude keys of the CTe insuccess list.
                case EventEnum.NFeInsuccess:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do Autor");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("dhTentativaEntrega", "Data da Tentativa de entrega");
                    returnValue.Add("nTentativa", "Número da tentativa");
                    returnValue.Add("tpMotivo", "Motivo do insucesso");
                    returnValue.Add("xJustMotivo", "Justificativa do insucesso");
                    returnValue.Add("latGPS", "Latitude");
                    returnValue.Add("longGPS", "Longitude");
                    returnValue.Add("hashTentativaEntrega", "Valor do Hash");
                    returnValue.Add("dhHashTentativaEntrega", "Data da geração do Hash");
                    break;
                case EventEnum.NFeCancelInsuccess:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do Autor");
                    returnValue.Add("verAplic", "Versão do Aplicativo");
                    returnValue.Add("nProtEvento", "Protocolo de autorização do evento cancelado");
                    break;
                // tpEventoAut carries the code of the authorized event being cancelled, and
                // nProtEvento carries its protocol, per the labels.
                case EventEnum.NFeGenericCancellationEvent:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("tpEventoAut", "Código do evento autorizado a ser cancelado");
                    returnValue.Add("nProtEvento", "Protocolo de autorização do evento cancelado");
                    break;
                // Each NFe case from here to the end starts with the same four outer keys:
                // descEvento, cOrgaoAutor, tpAutor and verAplic.
                case EventEnum.NFeEffectivePayment:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("indQuitacao", "Indicador de quitação");
                    break;

                // gPerecimento group; compared with the acquirer version below, the supplier
                // version adds SvIBS and SvCBS after uPerecimento.
                case EventEnum.NFeLossOrTheftEventBySupplier:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gPerecimento");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor do IBS na Nota");
                    returnValue.Add("vCBS", "Valor da CBS na Nota");
                    returnValue.Add("qPerecimento", "Quantidade de roubo, perda, furto ou perecimento");
                    returnValue.Add("uPerecimento", "Unidade do campo perecimento");
                    returnValue.Add("SvIBS", "Valor do crédito IBS a ser estornado");
                    returnValue.Add("SvCBS", "Valor do crédito CBS a ser estornado");
                    returnValue.Add("@ENDFOREACH@", "gPerecimento");
                    break;
                // Unlike the neighbouring item-based lists, this one adds nItem and the IBS/CBS
                // values without group markers, so they are outer-level entries.
                case EventEnum.NFeNoSupplyWithAdvancePayment:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor do IBS na nota de débito antecipado.");
                    returnValue.Add("vCBS", "Valor da CBS na nota de débito antecipado");
                    returnValue.Add("qNaoFornecida", "Quantidade não fornecida e teve o imposto antecipado");
                    returnValue.Add("uNaoFornecida", "Unidade relativa ao campo não fornecida");
                    break;
                // In gCredPresOper, pCredPresIBS and pCredPresCBS share one label, and
                // vCredPresIBS and vCredPresCBS share another. Here only the keys, not the labels,
                // tell IBS from CBS.
                case EventEnum.NFePresumedCreditAppropriation:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gCredPresOper");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vBCCredPres", "Valor do base de cálculo do item");
                    returnValue.Add("cCredPres", "Código Crédito presumido");
                    returnValue.Add("pCredPresIBS", "Percentual do Crédito Presumido");
                    returnValue.Add("vCredPresIBS", "Valor do Crédito Presumido");
                    returnValue.Add("pCredPresCBS", "Percentual do Crédito Presumido");
                    returnValue.Add("vCredPresCBS", "Valor do Crédito Presumido");
                    returnValue.Add("@ENDFOREACH@", "gCredPresOper");
                    break;

                case EventEnum.NFeLossOrTheftEventByAcquirer:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gPerecimento");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor do IBS na Nota de Aquisição");
                    returnValue.Add("vCBS", "Valor da CBS na Nota de Aquisição");
                    returnValue.Add("qPerecimento", "Quantidade que foi objeto de roubo, perda, furto ou perecimento");
                    returnValue.Add("uPerecimento", "Unidade relativa ao campo Perecimento");
                    returnValue.Add("@ENDFOREACH@", "gPerecimento");
                    break;
                // NFeItemImmobilization, NFeImportALCZFM, NFeFuelCreditAppropriation and
                // NFeDependentActivityCreditAppropriation follow one pattern: a single group,
                // named in both markers, starting with nItem, vIBS and vCBS. Only the group name
                // and the quantity/unit keys change between them, and the dependent-activity list
                // has no quantity pair.
                case EventEnum.NFeItemImmobilization:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gImobilizacao");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor do IBS relativo à imobilização");
                    returnValue.Add("vCBS", "Valor da CBS relativo à imobilização");
                    returnValue.Add("qImobilizado", "Quantidade do item a ser imobilizado");
                    returnValue.Add("uImobilizado", "Unidade relativa ao campo qImobilizado");
                    returnValue.Add("@ENDFOREACH@", "gImobilizacao");
                    break;
                case EventEnum.NFeImportALCZFM:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gConsumo");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor do IBS correspondente à quantidade para isenção");
                    returnValue.Add("vCBS", "Valor do CBS correspondente à quantidade para isenção");
                    returnValue.Add("qtde", "Quantidade que não atendeu os requisitos para isenção");
                    returnValue.Add("unidade", "Unidade relativa ao campo gConsumo");
                    returnValue.Add("@ENDFOREACH@", "gConsumo");
                    break;

                case EventEnum.NFeFuelCreditAppropriation:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gConsumoComb");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor do IBS para a conversão em isenção");
                    returnValue.Add("vCBS", "Valor do CBS para a conversão em isenção");
                    returnValue.Add("qComb", "Quantidade de consumo do item");
                    returnValue.Add("uComb", "Unidade relativa ao campo qComb");
                    returnValue.Add("@ENDFOREACH@", "gConsumoComb");
                    break;
                case EventEnum.NFeDependentActivityCreditAppropriation:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("@FOREACH@", "gCredito");
                    returnValue.Add("nItem", "Número do item");
                    returnValue.Add("vIBS", "Valor da solicitação de crédito IBS");
                    returnValue.Add("vCBS", "Valor da solicitação de crédito CBS");
                    returnValue.Add("@ENDFOREACH@", "gCredito");
                    break;
                // indAceitacao also appears in the IBS/CBS transfer list below, where its label is
                // "Indicador de transferência".
                case EventEnum.NFeDebitAcceptanceByCreditNote:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("indAceitacao", "Indicador de aceitação");
                    break;
                // The IBS and CBS transfer values share one list. The Fisco variants below replace
                // indAceitacao with indDeferimento and add cMotivo and xMotivo.
                case EventEnum.NFeIBSTransfer:
                case EventEnum.NFeCBSTransfer:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("indAceitacao", "Indicador de transferência");
                    break;
                case EventEnum.NFeIBSTransferFisco:
                case EventEnum.NFeCBSTransferFisco:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("indDeferimento", "Indicador de transferência");
                    returnValue.Add("cMotivo", "Código de manifestação");
                    returnValue.Add("xMotivo", "Motivo de transferência");
                    break;
                case EventEnum.NFeUpdateEstimatedDeliveryDate:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("dPrevEntrega", "Data da previsão de entrega ou disponibilização do bem");
                    break;
                // CTePaymentLink and NFePaymentLink share nProt, idTransacao, tpMeioPgto,
                // CNPJReceb and CNPJBasePSP. The CTe list adds nPag, and the NFe list adds the
                // three NFe outer keys cOrgaoAutor, tpAutor and verAplic.
                case EventEnum.CTePaymentLink:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("nPag", "Nº Pagamento");
                    returnValue.Add("idTransacao", "ID Transação");
                    returnValue.Add("tpMeioPgto", "Meio de Pagamento");
                    returnValue.Add("CNPJReceb", "CNPJ Recebedor");
                    returnValue.Add("CNPJBasePSP", "CNPJ Base PSP");
                    break;
                case EventEnum.CTeCancelPaymentLink:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("nProt", "Protocolo do CT-e");
                    returnValue.Add("nProtVincPgto", "Protocolo do evento cancelado");
                    break;
                case EventEnum.NFePaymentLink:
                    returnValue.Add("descEvento", "Descrição do evento");
                    returnValue.Add("cOrgaoAutor", "Código do órgão autor");
                    returnValue.Add("tpAutor", "Tipo de autor");
                    returnValue.Add("verAplic", "Versão do aplicativo");
                    returnValue.Add("nProt", "Protocolo");
                    returnValue.Add("idTransacao", "ID Transação");
                    returnValue.Add("tpMeioPgto", "Meio de Pagamento");
                    returnValue.Add("CNPJReceb", "CNPJ Recebedor");
                    returnValue.Add("CNPJBasePSP", "CNPJ Base PSP");
                    break;
            }
            // Returned as built. For an event value without a case this is the empty dictionary
            // created at the top.
            return returnValue;
        }
    }
}
