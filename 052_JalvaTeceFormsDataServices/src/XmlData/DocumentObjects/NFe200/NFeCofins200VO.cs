/*
 * Groups four alternative COFINS sub-records. XmlSerializer omits any left null, so setting just
 * one field yields a single child element named after that field.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System.Xml.Serialization;
   
    public class NFeCofins200VO : XmlDataBaseClass
    {
        public NFeCofinsAliq200VO COFINSAliq;
        public NFeCofinsQtde200VO COFINSQtde;
        public NFeCofinsNT200VO COFINSNT;
        public NFeCofinsOutr200VO COFINSOutr;
    }
}
