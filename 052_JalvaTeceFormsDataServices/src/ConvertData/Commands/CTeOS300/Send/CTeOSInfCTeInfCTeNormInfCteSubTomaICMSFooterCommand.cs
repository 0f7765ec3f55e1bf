using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o fim dos campos da Tomada de Serviço do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubTomaICMSFooterCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSFooterCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{			
			// Closes tomaICMS, which the header command opens; the reference commands write
			// between the two.
			sb.Append("</tomaICMS>" );
		}
	}

}
