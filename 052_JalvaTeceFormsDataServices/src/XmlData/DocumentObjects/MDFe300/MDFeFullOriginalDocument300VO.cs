/*
 * Holds two strings that start empty and OriginalDocument, an empty ArrayList whose entries may be
 * of any type.
 */
using System.Collections;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300
{
	public class MDFeFullOriginalDocument300VO : XmlDataBaseClass
	{
		public string	cMunDescarga	 =	string.Empty;
		public string	xMunDescarga	 =	string.Empty;
		public ArrayList OriginalDocument   = new ArrayList();
	}
}
