/*
 * Builds an MDFeControlVO from an MDF-e XML document, reading the emitter CNPJ, issue date,
 * emitter type, start and end states, the number of ide/infPercurso entries and the traction
 * vehicle's plate under infModal/rodo. It returns null when there is no rodo element and an empty
 * MDFeControlVO when parsing or any conversion throws, so callers can tell the two cases apart.
 */
using System;
using JalvaTec.eForms.VO.MDFeControl;
using JalvaTec.Services.Business.Processor.Core;
using System.Xml.Linq;
using JalvaTec.Util;
using System.Linq;
namespace JalvaTec.eForms.Services.Business.MDFeControl
{
    public static class MDFeControlHelper
    {
        public static MDFeControlVO GetMdfeControlFieldsFromXml(IProcessor processor)
        {
            // Reads the XML and the log document id from the processor's data and passes them to
            // the string overload.
            return GetMdfeControlFieldsFromXml(processor.ProcessorData.eXml, processor.ProcessorData.LogDocID);
        }

        public static MDFeControlVO GetMdfeControlFieldsFromXml(string xml, long logDocId)
        {
            try
            {
                var doc = XDocument.Parse(xml);

                var rodoElement = doc.FindElement("infModal").FindChild("rodo");

                if (rodoElement == null)
                    return null;

                short routeCount = 0;
                var routeElement = doc.FindElement("ide").FindChildren("infPercurso");
                if (routeElement != null)
                {
                    if(routeElement.Any())
                        routeCount = Convert.ToInt16(routeElement.Count());
                }

                // dhEmi is converted with the current culture. A value that fails to convert, such
                // as a non-numeric tpEmit, ends in the catch below and yields the empty record.
                return new MDFeControlVO
                  {
                      CnpjEmit = doc.FindElement("emit").FindChild("CNPJ").ValueOrDefault(),
                      LogDocId = logDocId,
                      EmissionDate = Convert.ToDateTime(doc.FindElement("ide").FindChild("dhEmi").ValueOrDefault()),
                      TpEmit = Convert.ToInt16(doc.FindElement("ide").FindChild("tpEmit").ValueOrDefault()),
                      UfOrig = doc.FindElement("ide").FindChild("UFIni").ValueOrDefault(),
                      UfDest = doc.FindElement("ide").FindChild("UFFim").ValueOrDefault(),
                      TotalRoutes = routeCount,
                      PlateNumber = rodoElement.FindChild("veicTracao").FindChild("placa").ValueOrDefault()
                  };
            }
            catch
            {
                return new MDFeControlVO();
            }

        }

    }
}
