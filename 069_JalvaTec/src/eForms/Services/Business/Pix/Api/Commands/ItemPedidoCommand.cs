/*
 * One order line in a Pix request: EAN, name, quantity, SKU and unit price.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class ItemPedidoCommand
	{
		public string Ean { get; set; }
		public string Nome { get; set; }
		public int Quantidade { get; set; }
		public string Sku { get; set; }
		public double ValorUnitario { get; set; }
	}
}
