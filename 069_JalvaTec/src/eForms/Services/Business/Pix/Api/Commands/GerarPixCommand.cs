/*
 * Full request for generating a Pix charge. It combines charge details, buyer, calendar, order
 * items, issuer CNPJ, cashier name, POS order reference and order total.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class GerarPixCommand
	{
		public DetalhamentoCobrancaCommand DetalhamentoCobranca { get; set; }
		public CompradorCommand Comprador { get; set; }
		public CalendarioCobrancaCommand CalendarioCobranca { get; set; }
		public List<ItemPedidoCommand> ItensPedido { get; set; }
		/// <summary>
		/// The issuer CNPJ is held as a number, so leading zeros from the source string are not
		/// kept.
		/// </summary>
		public long CnpjEmissor { get; set; }
		public string NomeCaixa { get; set; }
		public string NumeroReferenciaPedidoPdv { get; set; }
		public double ValorTotalPedido { get; set; }
	}
}
