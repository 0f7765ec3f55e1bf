/*
 * Holds the MDF-e entry options, serialized as XML under the root element EntryDocumentsConfig.
 * The enum and DateTime properties are marked XmlIgnore and are written through DFeConsultKindStr
 * and AuthDateDFeConsultStr, under the element names DFeConsultKind and AuthDateDFeConsult. Clone
 * copies one level only, so a clone shares CnpjList with its source.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
	[XmlRoot("EntryDocumentsConfig")]
	public class XMLEntryMdfeConfigVO : ICloneable
	{
		public XMLEntryMdfeConfigVO()
		{
            ReplaceSemicolon = false;
            MDFeColdConnectionID = 0;
            CnpjList = new List<string>();
            MDFeConnectionDFeID = 0;
            DAMDFeInPortrait = false;
            UtilizeManualDfe = false;
        }

		public bool ReplaceSemicolon { get; set; }

		public int MDFeColdConnectionID { get; set; }

		/// <summary>
		/// Serialized as a CNPJList element holding one CNPJ element per entry.
		/// </summary>
		[XmlArray("CNPJList"), XmlArrayItem("CNPJ")]
		public List<string> CnpjList { get; set; }

		public long MDFeConnectionDFeID { get; set; }
		public int LandscapeFormularyMDFeID { get; set; }
		public int PortraitFormularyMDFeID { get; set; }
		public bool DFeConsultNotReceivedDocuments { get; set; }

		public bool BlockDocumentsDuplicate { get; set; }

		public bool DAMDFeInPortrait { get; set; }

		public bool UtilizeManualDfe { get; set; }

		public int FormsConnectionId { get; set; }
		public int EventInputConnectionId { get; set; }
		

		public int EncodeCompressType { get; set; }

        [XmlIgnore]
        public DFeConsultKindEnum DFeConsultKind { get; set; }
		/// <summary>
		/// On read, any int is cast to the enum, including numbers that have no named member.
		/// </summary>
		[XmlElement("DFeConsultKind")]
		public int DFeConsultKindStr
		{
			get { return Convert.ToInt32(DFeConsultKind); }
			set { DFeConsultKind = (DFeConsultKindEnum)value; }
		}

		/// <summary>
		/// The getter writes only the date part, so the time always reads 00:00:00, and the '/' in
		/// the pattern takes the current culture's date separator. The setter tries pt-BR (day
		/// first) and then en-US (month first), so a text whose second number exceeds 12 fails the
		/// first attempt and is read month first. A text that neither culture accepts throws out of
		/// the setter, and an empty value becomes DateTime.Now.
		/// </summary>
		[XmlElement("AuthDateDFeConsult")]
        public string AuthDateDFeConsultStr
        {
            get { return AuthDateDFeConsult.Date.ToString("dd/MM/yyyy HH:mm:ss"); }
            set 
            {
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        AuthDateDFeConsult = Convert.ToDateTime(value,
                            System.Globalization.CultureInfo.GetCultureInfo("pt-BR"));
                    }
                    catch
                    {
                        AuthDateDFeConsult = DateTime.Parse(value, new System.Globalization.CultureInfo("en-US"));
                    }
                }
                else
                    AuthDateDFeConsult = DateTime.Now;
            }
        }

        [XmlIgnore]
		public DateTime AuthDateDFeConsult { get; set; }

		public int AmbientKind { get; set; }

		public bool PrintDAMDFeInPortrait { get; set; }

		//Métodos
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
