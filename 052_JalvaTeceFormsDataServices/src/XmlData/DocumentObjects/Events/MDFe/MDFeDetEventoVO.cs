/*
 * Base type for MDF-e event details. Its seven XmlInclude entries let XmlSerializer handle a
 * base-typed field that holds any of those derived types.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe
{
    [Serializable]
    [XmlInclude(typeof(DetEventoMDFeCancelamento))]
    [XmlInclude(typeof(DetEventoMDFeEncerramento))]
    [XmlInclude(typeof(DetEventoMDFeInclusaoDeCondutor))]
    [XmlInclude(typeof(DetEventoMDFeInclusaoDFe))]
    [XmlInclude(typeof(DetEventoMDFePagamentoOperacaoTransporte))]
    [XmlInclude(typeof(DetEventoMDFeConfirmacaoServicoTransporte))]
    [XmlInclude(typeof(DetEventoMDFeAlteracaoPagamentoOperacaoTransporte))]
    public class MDFeDetEventoVO
    {
       /// <summary>
       /// Returns "DetEvento" unless a derived type overrides it. XmlIgnore keeps it out of the
       /// XML.
       /// </summary>
       [System.Xml.Serialization.XmlIgnore]
       public virtual string Kind { get { return "DetEvento"; } }
    }
}
