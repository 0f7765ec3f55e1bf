/*
 * Groups four alternative PIS sub-records. Any left null is omitted, so setting one field yields
 * one child element named after it.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System.Xml.Serialization;
   
    public class NFePis200VO : XmlDataBaseClass
    {
        public NFePisAliq200VO PISAliq;
        public NFePisQtde200VO PISQtde;
        public NFePisNT200VO PISNT;
        public NFePisOutr200VO PISOutr;
    }
}
