/*
 * Buyer identification and contact data for a Pix charge.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
	public class CompradorCommand
	{
		public string CpfOuCnpj { get; set; }
		public string Email { get; set; }
		public string Nome { get; set; }
		public string Telefone { get; set; }
	}
}
