/*
 * XmlSerializer mapping for the retConsCad reply of the NF-e register consultation, in the
 * portalfiscal NF-e namespace. RetConsultRegisterVO holds the versao attribute and one infCons
 * block. RetInfConsultRegisterVO carries the status code, the message and the echoed query, plus a
 * list of infCad taxpayer records, each with an ender address. ConsultRegisterServiceImpl also
 * builds these objects directly to report local errors, filling only Cstat and XMotivo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.ConsultRegister
{
    [System.Xml.Serialization.XmlRootAttribute("retConsCad", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetConsultRegisterVO
    {

        [System.Xml.Serialization.XmlElementAttribute("infCons")]
        public RetInfConsultRegisterVO InfCons = new RetInfConsultRegisterVO();

        [System.Xml.Serialization.XmlAttributeAttribute("versao")]
        public string Versao;
        
    }

    public class RetInfConsultRegisterVO : ICloneable
    {

        [System.Xml.Serialization.XmlElementAttribute("verAplic")]
        public string VerAplic;

        [System.Xml.Serialization.XmlElementAttribute("cStat")]
        public string Cstat;

        [System.Xml.Serialization.XmlElementAttribute("xMotivo")]
        public string XMotivo;

        [System.Xml.Serialization.XmlElementAttribute("UF")]
        public string Uf;

        /// <summary>
        /// Mapped to long, so the IE element text must be a whole number for deserialization to
        /// succeed.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IE")]
        public long Ie;

        [System.Xml.Serialization.XmlElementAttribute("CPF")]
        public string Cpf;

        [System.Xml.Serialization.XmlElementAttribute("CNPJ")]
        public string Cnpj;

        [System.Xml.Serialization.XmlElementAttribute("dhCons")]
        public string DhCons;

        [System.Xml.Serialization.XmlElementAttribute("cUF")]
        public string Cuf;


        /// <summary>
        /// Makes a shallow copy in which InfCad is replaced by a new list holding the same
        /// RetInfCadConsultRegisterVO objects. Adding or removing entries on the clone leaves the
        /// original list unchanged, but edits to an entry show in both. A null InfCad makes ToList
        /// throw ArgumentNullException.
        /// </summary>
        public object Clone()
        {
            var cloneObj = (RetInfConsultRegisterVO)this.MemberwiseClone();
            cloneObj.InfCad = cloneObj.InfCad.ToList();
            return cloneObj;
        }

        [System.Xml.Serialization.XmlElementAttribute("infCad")]
        public List<RetInfCadConsultRegisterVO> InfCad = new List<RetInfCadConsultRegisterVO>();
    }

    public class RetInfCadConsultRegisterVO
    {
        /// <summary>
        /// Order values 0 to 16 fix the sequence of these elements in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement("IE", Order = 0)]
        public string Ie;

        [System.Xml.Serialization.XmlElement("CPF", Order = 1)]
        public string Cpf;

        [System.Xml.Serialization.XmlElement("CNPJ", Order = 2)]
        public string Cnpj;

        [System.Xml.Serialization.XmlElement("UF", Order = 3)]
        public string Uf;

        /// <summary>
        /// cSit, indCredNFe and indCredCTe must be integer text to deserialize.
        /// </summary>
        [System.Xml.Serialization.XmlElement("cSit", Order = 4)]
        public int CSit;

        [System.Xml.Serialization.XmlElement("indCredNFe", Order = 5)]
        public int IndCredNfe;

        [System.Xml.Serialization.XmlElement("indCredCTe", Order = 6)]
        public int IndCredCte;

        [System.Xml.Serialization.XmlElement("xNome", Order = 7)]
        public string XNome;

        [System.Xml.Serialization.XmlElement("xFant", Order = 8)]
        public string XFant;

        [System.Xml.Serialization.XmlElement("xRegApur", Order = 9)]
        public string XRegApur;

        /// <summary>
        /// CNAE, IEUnica and IEAtual are mapped to long and need numeric content.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CNAE", Order = 10)]
        public long Cnae;

        /// <summary>
        /// Mapped to DateTime, while dUltSit and dBaixa stay as raw strings.
        /// </summary>
        [System.Xml.Serialization.XmlElement("dIniAtiv", Order = 11)]
        public DateTime DIniAtiv;

        [System.Xml.Serialization.XmlElement("dUltSit", Order = 12)]
        public string DUltSit;

        [System.Xml.Serialization.XmlElement("dBaixa", Order = 13)]
        public string DBaixa;

        [System.Xml.Serialization.XmlElement("IEUnica", Order = 14)]
        public long IeUnica;

        [System.Xml.Serialization.XmlElement("IEAtual", Order = 15)]
        public long IeAtual;

        [System.Xml.Serialization.XmlElement("ender", Order = 16)]
        public InfCadEnderConsultRegisterVO Ender;
    }

    public class InfCadEnderConsultRegisterVO
    {

        [System.Xml.Serialization.XmlElementAttribute("xLgr")]
        public string XLgr;

        [System.Xml.Serialization.XmlElementAttribute("nro")]
        public string Nro;

        [System.Xml.Serialization.XmlElementAttribute("xCpl")]
        public string XCpl;

        [System.Xml.Serialization.XmlElementAttribute("xBairro")]
        public string XBairro;

        [System.Xml.Serialization.XmlElementAttribute("cMun")]
        public string CMun;

        [System.Xml.Serialization.XmlElementAttribute("xMun")]
        public string XMun;

        /// <summary>
        /// CEP is mapped to long, so its text must be numeric.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CEP")]
        public long Cep;
    }
}
