  using System;
  using System.Xml.Serialization;
  using JalvaTec.eForms.DataServices;
  using JalvaTec.eForms.DataServices.Extensions.Helper;
  using JalvaTec.eForms.DataServices.XmlData;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;
  using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
  using JalvaTec.eForms.Services.Business.Processor.Core;
  using JalvaTec.eForms.Util;
  using JalvaTec.eForms.VO;
  using JalvaTec.eForms.VO.Connection.InputConnection;
  using JalvaTec.eForms.VO.Connection.OutputConnection;
  using JalvaTec.eForms.VO.Util;
  using JalvaTec.eFormsMessages;
  using JalvaTec.Services.Business.Processor.Core;
  using JalvaTec.Services.Util;
  using JalvaTec.eForms.Services.Util;
  namespace JalvaTec.eForms.Services.Business.Processor.Impl
  {
      public partial class IntegrationProcessor : AbstractProcessor, IProcessor
      {
          #region Métodos
          /// <summary>
          /// Returns the whole procEventoNFe document as a string; cStat and xMotivo are copied
          /// unchanged into the return part, and descEvento, when given, replaces the default event
          /// description.
          /// </summary>
          private string CreateFakeProcEvent(string docKey, NfeConnectionVO conn, string cStat, string xMotivo, string descEvento = null)
          {
              // Replace strips every occurrence of "NFe", not only a leading one, so "NFe3519..."
              // becomes "3519..."; the bare key then feeds the event id and both chNFe fields, and
              // a null docKey throws NullReferenceException before anything is built.
              docKey = docKey.Replace("NFe", "");
              NfeProcEventoNFeVO procEvento = new NfeProcEventoNFeVO();
              // conn.CabEvents is used as the version of the wrapper, the event, verEvento, the
              // event detail and the return, so all five always carry the same value.
              procEvento.versao = conn.CabEvents;
              EventoNFe eventoNFe = new EventoNFe();
              eventoNFe.versao = conn.CabEvents;
              NFeInfEvento nfeInfEvento = new NFeInfEvento();
              // The digits after "ID" repeat the tpEvento literal set below, so changing the event
              // type means changing both; for key "35AB" the id is "ID21021035AB01".
              nfeInfEvento.id = string.Format("ID210210{0}01", docKey);
              // cOrgao and tpAmb come from the same connection values as the return part's cOrgao
              // and tpAmb, which keeps the event and its return consistent.
              nfeInfEvento.cOrgao = conn.uf.ToString();
              nfeInfEvento.tpAmb = conn.ambientType.ToString();
              nfeInfEvento.cnpj = "00000000000000";
              nfeInfEvento.chNFe = docKey;
              // The K specifier appends the local UTC offset (for example "-03:00") because
              // DateTime.Now has local kind; the T between date and time is copied literally.
              nfeInfEvento.dhEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
              nfeInfEvento.tpEvento = "210210";
              nfeInfEvento.nSeqEvento = "1";
              nfeInfEvento.verEvento = conn.CabEvents;
              eventoNFe.infEvento = nfeInfEvento;
              DetEventoNFeOperationKnowledge eventoNfeOperationKnowledge = new DetEventoNFeOperationKnowledge();
              eventoNfeOperationKnowledge.versao = conn.CabEvents;
              // Only a null descEvento falls back to the default text; an empty string is kept as
              // given.
              eventoNfeOperationKnowledge.descEvento = descEvento ?? "Ciencia da Operacao";
              (eventoNFe.infEvento as NFeInfEvento).detEvento = eventoNfeOperationKnowledge;
              // The return part is built directly rather than received from a service, so its
              // status and reason are whatever the caller passed, with no check.
              NFeRetEventoVO nfeRetEventoVO = new NFeRetEventoVO();
              nfeRetEventoVO.versao = conn.CabEvents;
              nfeRetEventoVO.infEvento = new NFeInfEventoVO();
              nfeRetEventoVO.infEvento.tpAmb = conn.ambientType.ToString();
              nfeRetEventoVO.infEvento.verAplic = "Oblato Enterprise";
              nfeRetEventoVO.infEvento.cOrgao = conn.uf.ToString();
              nfeRetEventoVO.infEvento.cStat = cStat;
              nfeRetEventoVO.infEvento.xMotivo = xMotivo;
              nfeRetEventoVO.infEvento.chNFe = docKey;
              // DateTime.Now is read again here, so dhRegEvento is taken separately from dhEvento
              // and the two timestamps can differ.
              nfeRetEventoVO.infEvento.dhRegEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
              // Both halves must be attached before serialization, since the serializer only sees
              // what hangs off procEvento.
              procEvento.evento = eventoNFe;
              procEvento.retEvento = nfeRetEventoVO;
              // The Replace removes the exact text ` Id=""`, leading space included, so an Id
              // attribute that has a value is left untouched.
              string serialized = CoreUtil.SerializeWithoutNamespace(procEvento).Replace(" Id=\"\"", "");
              string withoutEmptyTags = HelperXml.RemoveEmptyTagFromXml(serialized);
              // Cutting at the first "<procEventoNFe" drops any XML declaration or other text
              // before the root; if the root is missing, IndexOf returns -1 and Substring throws
              // ArgumentOutOfRangeException.
              string fromRoot = withoutEmptyTags.Substring(withoutEmptyTags.IndexOf("<procEventoNFe"));
              // Namespaces are added only at the end, so the root search and the text removals
              // above run on namespace-free XML.
              return DataServiceHelper.InsertXmlnsNFeTags(fromRoot);
          }

          /// <summary>
          /// Maps the current process type to the Messages value used for success;
          /// erpIntegrationType is read only in the IntegrationConsult case, and every type not
          /// listed falls through to EFOR0142.
          /// </summary>
          private Messages GetSucessMessage(ERPCall erpIntegrationType)
          {
              // The switch reads the process type from this._processor rather than from a
              // parameter, so it depends on that processor being set before the call.
              switch (this._processor.ProcessType)
              {
                  // All four print variants, printed or not and either operation type, share one
                  // message.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationPrintPrintedTpOp1:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationPrintPrintedTpOp2:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationPrintNotPrintedTpOp1:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationPrintNotPrintedTpOp2:
                      return Messages.EFOR0188;
                  // Aborted send and aborted return map to the same message.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendAborted:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationReturnAborted:
                      return Messages.EFOR0186;
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSubstitution:
                      return Messages.EFOR0184;
                  // The send family, including the rule-numbered, schema, duplicate, forbidden and
                  // rejected-before-send cases, maps to EFOR0099.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendFromSendProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRejected:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendSchemaFail:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendDuplicated:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendForbidden:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule10:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule15:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule16:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule17:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule18:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule19:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule20:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule21:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule22:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule24:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule25:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule26:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule27:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendSpecificCStat:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationRejectUFBeforeSend:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRejectedAwaiting:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRejectedByADe:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationSendRule36:
                      return Messages.EFOR0099;
                  // The cancel family, including cancels derived from event and reject-event
                  // return XML, maps to EFOR0182.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule46:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelFromCancelProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule1:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule11:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule22:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRejected:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule27:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelSpecificCStat:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule15:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule18:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule34:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelFromEventProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule28:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelRule29:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml:
                      return Messages.EFOR0182;
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationConsult:
                      // A consult reuses the send message when the ERP call is ReturnSend; any
                      // other ERP call value gets the cancel message.
                      return erpIntegrationType == ERPCall.ReturnSend ? Messages.EFOR0099 : Messages.EFOR0182;
                  // Nullify cases, whether from nullify or cancel-nullify return XML, map to
                  // EFOR0180.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyRejected:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyRule27:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyRule18:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyRule19:
                      return Messages.EFOR0180;
                  // EPEC authorized and EPEC rejected share a single message.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEPECAuthorized:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEPECRejected:
                      return Messages.EFOR0258;
                  // The event family also covers IntegrationCancCheckout and both consult-event
                  // types, so these get the event message, not the cancel one.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventCheckout:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule18:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule22:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule27:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule28:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule29:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule24:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationConsultEvent:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationConsultEventFromProcess:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule31:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule15:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule30:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStat:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventFromEventProcessRetXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule39:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventSpecificCStatForCanInu:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule38:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule1:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule32:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule33:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule3:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCancCheckout:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule34:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule35:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventRule16:
                      return Messages.EFOR0201;
                  // Processed-event types are kept apart from plain event types and receive their
                  // own message.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationEventFromEventProcessProcXml:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationProcEventFromEventProcess:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationProcEventRule35:
                      return Messages.EFOR0239;
                  // ADe rejection has its own message, separate from IntegrationSendRejectedByADe,
                  // which is in the send family.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationADeRejection:
                      return Messages.EFOR0246;
                  // Auditor rejection and auditor return share one message.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationAuditorNFeRejection:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationAuditorNFeReturn:
                      return Messages.EFOR0291;
                  // Entry rejections, file-content check errors, invalid key or nullify id cases
                  // and conversion errors all share EFOR0241.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationReject:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationConversionErrorsFromFilter:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorFinalTag:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationRejectRule39:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationInvalidNFeNullifyId:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationInvalidCTeNullifyId:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationNullifyConversionError:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationRejectRule22:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationRejectRule27:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationRejectRule37:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationRejectRule24:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationRejectRule38:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey:
                      return Messages.EFOR0241;
                  // The license rejection rules share one message.
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationLicenseRejectRule56:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationLicenseRejectRule110:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationLicenseRejectRule159:
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationLicenseRejectRule160:
                      return Messages.EFOR0299;
                  case JalvaTec.Services.Business.Processor.Core.ProcessorEnum.IntegrationBol:
                      return Messages.EFOR0339;
              }
              // Reached for any process type without a case above, so a new ProcessorEnum value
              // gets EFOR0142 until a case is added for it.
              return Messages.EFOR0142;
          }
          #endregion
      }
  }
