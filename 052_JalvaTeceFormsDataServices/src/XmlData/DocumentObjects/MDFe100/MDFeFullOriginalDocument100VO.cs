/*
 * Holds an untyped list of original-document entries alongside the cMunDescarga and xMunDescarga
 * strings.
 */
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100
{
    public class MDFeFullOriginalDocument100VO : XmlDataBaseClass
    {
        public ArrayList OriginalDocument = new ArrayList();
        public string cMunDescarga = string.Empty;
        public string xMunDescarga = string.Empty;
    }
}
