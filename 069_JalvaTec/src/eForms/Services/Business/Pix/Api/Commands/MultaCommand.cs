/*
 * Fine settings for a Pix charge, given as a modality plus a value.
 */
using JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands
{
    public class MultaCommand
	{
		public ModalidadeMulta Modalidade { get; set; }
		public double Valor{ get; set; }
	}
}
