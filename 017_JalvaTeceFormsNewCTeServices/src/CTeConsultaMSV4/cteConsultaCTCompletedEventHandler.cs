using System.CodeDom.Compiler;

namespace JalvaTec.eForms.New.CTeServices.CTeConsultaMSV4
{
	[GeneratedCode("System.Web.Services", "4.8.9032.0")]
	public delegate void cteConsultaCTCompletedEventHandler(object sender, cteConsultaCTCompletedEventArgs e);
}
