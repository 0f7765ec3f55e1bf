/*
 * Additional-data block of an event: directory and file-name objects live in XmlIgnore fields and
 * reach the serializer only through read-only projections, while the B2B e-mail entries are
 * serialized directly as repeated B2B elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    [XmlRootAttribute("dadosAdic")]
    public class DadosAdicVO
    {
        [XmlIgnore]
        public List<B2BDirectory> b2bDirectory = new List<B2BDirectory>();

        [XmlIgnore]
        public B2BFileName b2bFileName = new B2BFileName();

        [XmlElement("B2BFileName")]
        public String B2BFileName
        {
            get
            {
                return b2bFileName == null ? null : b2bFileName.fileName;
            }
            // The empty setter discards any assigned value, so a file name read back from XML
            // never reaches b2bFileName.
            set { }
        }

        [XmlElement("B2BDirectory")]
        public List<String> B2BDirectory
        {
            get
            {
                return b2bDirectory == null ? null : b2bDirectory.Select(x => x.directory).ToList();
            }
            set { }


        }

        [XmlElement("B2B", typeof(B2BEmailFields))]
        public List<B2BEmailFields> b2bEmailList = new List<B2BEmailFields>();
}
}
