/*
 * Optional charge details for a Pix request: discount, fine, interest and abatement.
 */
using Newtonsoft.Json;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class DetalhamentoCobrancaCommand
	{
		/// <summary>
		/// With NullValueHandling.Ignore, Json.NET leaves out any sub-object that is null, so only
		/// the sections that were set reach the JSON.
		/// </summary>
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public DescontoCommand Desconto{ get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public MultaCommand Multa { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public JurosCommand Juros { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public AbatimentoCommand Abatimento { get; set; }
	}
}
