/*
 * Plain holder pairing XML text with schema sets; only this assembly can assign Erros.
 */
using System.Collections.Generic;
using System.Xml.Schema;

namespace TORRELIO.Space.Base.Domain.TiposDados
{
    public class Schema
    {
        public string Xml { get; set; }

        public XmlSchemaSet[] Schemas { get; set; }

        public List<string> Erros { get; internal set; }
    }
}
