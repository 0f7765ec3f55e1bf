/*
 * Due date and the count of days after it for a Pix charge.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class CalendarioCobrancaCommand
	{
		public int DiasCorridosAposVencimento { get; set; }
		public string DataVencimento { get; set; }
	}
}
