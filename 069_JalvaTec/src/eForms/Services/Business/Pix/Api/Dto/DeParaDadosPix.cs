/*
 * Turns the XML text of a "pix" document into a GerarPixCommand. It first deserializes the text
 * into the string-typed DadosPixDeParaCommand, then converts each block present into typed command
 * objects. Monetary strings have their commas replaced by dots and are parsed with the invariant
 * culture. Modality strings become integers and are cast to the matching enums. The charge-details
 * object is created only when a discount, fine, interest or abatement block exists, so with none
 * of these blocks it stays null. Any failure is rethrown as a plain Exception with a fixed prefix.
 */
using JalvaTec.eForms.Services.Business.Pix.Api.Commands;
using System.Collections.Generic;
using System;
using System.Globalization;
using JalvaTec.eForms.Services.Business.Pix.Api.Commands.DeParaCommand;
using JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
	public static class DeParaDadosPix
	{
		/// <summary>
		/// This is an extension method on string, so it is called as
		/// xml.GerarDeParaGerarPixCommand().
		/// </summary>
		public static GerarPixCommand GerarDeParaGerarPixCommand(this string dados)
		{
			try
			{
				DadosPixDeParaCommand retorno = CoreUtil.Deserialize<DadosPixDeParaCommand>(dados);

				CalendarioCobrancaCommand calendarioCobrancaCommand = null;
				CompradorCommand compradorCommand = null;
				AbatimentoCommand abatimentoCommand = null;
				// Stays null until the first schedule block that needs it. Each later block reuses
				// the same instance.
				DetalhamentoCobrancaCommand detalhamentoCobrancaCommand = null;
				List<ItemPedidoCommand> itemPedidoCommand = new List<ItemPedidoCommand>();
				DescontoCommand descontoC = null;
				DescontoCommand descontoModalidade = null;
				JurosCommand jurosCommand = null;
				MultaCommand multaCommand = null;

				// These defaults remain in the result when the "dados" block is absent: a total of
				// 0, empty strings and a CNPJ of 0.
				double valorTotalPedido = 0;
				string nomeCaixa = string.Empty;
				string numeroReferencia = string.Empty;
				long cnpjEmissor = 0;

				if (retorno.Agendamento != null)
				{
					if (retorno.Agendamento.Calendario != null)
					{
						calendarioCobrancaCommand = new CalendarioCobrancaCommand();
						calendarioCobrancaCommand.DataVencimento = retorno.Agendamento.Calendario.datavencimento;
						// Convert.ToInt32 returns 0 for a null string, so a missing diasvalidade
						// gives 0 days.
						calendarioCobrancaCommand.DiasCorridosAposVencimento = Convert.ToInt32(retorno.Agendamento.Calendario.diasvalidade);
					}
					if (retorno.Agendamento.Abatimento != null)
					{
						int modalidadeAbatimento = Convert.ToInt32(retorno.Agendamento.Abatimento.modalidade);
						abatimentoCommand = new AbatimentoCommand();
						abatimentoCommand.Modalidade = (ModalidadeAbatimento)modalidadeAbatimento;
						// Replacing the comma lets both "12,50" and "12.50" parse to 12.5 under
						// the invariant culture. A null valor throws here, and the catch below
						// wraps that error.
						abatimentoCommand.Valor = Convert.ToDouble(retorno.Agendamento.Abatimento.valor.Replace(',', '.'), CultureInfo.InvariantCulture);
						if (detalhamentoCobrancaCommand == null) detalhamentoCobrancaCommand = new DetalhamentoCobrancaCommand();
						detalhamentoCobrancaCommand.Abatimento = abatimentoCommand;
					}
					if (retorno.Agendamento.Desconto1 != null)
					{
						descontoC = new DescontoCommand();
						// A dated entry is added only when desconto1 has a date. Without one, this
						// discount gets its modality and value from desconto2 alone, or from
						// neither.
						if (!string.IsNullOrEmpty(retorno.Agendamento.Desconto1.data))
						{
							descontoC.DescontoPorData = new List<DescontoPorDataCommand>();
							DescontoPorDataCommand desPorData = new DescontoPorDataCommand();
							// DateTime.Parse reads the date using the current thread culture.
							desPorData.Data = DateTime.Parse(retorno.Agendamento.Desconto1.data);
							desPorData.Valor = Convert.ToDouble(retorno.Agendamento.Desconto1.valor.Replace(',', '.'), CultureInfo.InvariantCulture);
							descontoC.DescontoPorData.Add(desPorData);
						}

						if (detalhamentoCobrancaCommand == null) detalhamentoCobrancaCommand = new DetalhamentoCobrancaCommand();
						detalhamentoCobrancaCommand.Desconto = descontoC;
					}

					// When desconto1 was also present, its command already sits in the charge
					// details, so the modality and value are copied onto it. Only when desconto1
					// is absent does this object become the discount itself.
					if (retorno.Agendamento.Desconto2 != null)
					{
						descontoModalidade = new DescontoCommand();
						descontoModalidade.Modalidade = (ModalidadeDesconto)Convert.ToInt32(retorno.Agendamento.Desconto2.modalidade);
						descontoModalidade.Valor = Convert.ToDouble(retorno.Agendamento.Desconto2.valor.Replace(',', '.'), CultureInfo.InvariantCulture);

						if (detalhamentoCobrancaCommand == null) detalhamentoCobrancaCommand = new DetalhamentoCobrancaCommand();
						if (descontoC != null)
						{
							descontoC.Modalidade = descontoModalidade.Modalidade;
							descontoC.Valor = descontoModalidade.Valor;
						}
						else
						{
							detalhamentoCobrancaCommand.Desconto = descontoModalidade;
						}
					}

					if (retorno.Agendamento.Juros != null)
					{
						jurosCommand = new JurosCommand();
						jurosCommand.Modalidade = (ModalidadeJuros)Convert.ToInt32(retorno.Agendamento.Juros.modalidade);
						jurosCommand.Valor = Convert.ToDouble(retorno.Agendamento.Juros.valor.Replace(',', '.'), CultureInfo.InvariantCulture);

						if (detalhamentoCobrancaCommand == null) detalhamentoCobrancaCommand = new DetalhamentoCobrancaCommand();
						detalhamentoCobrancaCommand.Juros = jurosCommand;
					}

					if (retorno.Agendamento.Multa != null)
					{
						multaCommand = new MultaCommand();
						multaCommand.Modalidade = (ModalidadeMulta)Convert.ToInt32(retorno.Agendamento.Multa.modalidade);
						multaCommand.Valor = Convert.ToDouble(retorno.Agendamento.Multa.valor.Replace(',', '.'), CultureInfo.InvariantCulture);

						if (detalhamentoCobrancaCommand == null) detalhamentoCobrancaCommand = new DetalhamentoCobrancaCommand();
						detalhamentoCobrancaCommand.Multa = multaCommand;
					}
				}

				// Exactly one order item is built, from the single set of item fields in "dados".
				if (retorno.Dados != null)
				{
					// A CNPJ such as "00123456000199" becomes 123456000199, because converting to
					// long drops the leading zeros.
					cnpjEmissor = Convert.ToInt64(retorno.Dados.cnpjemissor);
					compradorCommand = new CompradorCommand();
					compradorCommand.CpfOuCnpj = retorno.Dados.cnpjcpfcomprador.ToString();
					compradorCommand.Email = retorno.Dados.email;
					compradorCommand.Nome = retorno.Dados.nome;
					compradorCommand.Telefone = retorno.Dados.telefone;
					nomeCaixa = retorno.Dados.caixa;
					numeroReferencia = retorno.Dados.nrreferencia;
					// The order total is parsed on its own and is not checked against the unit
					// price times the quantity.
					valorTotalPedido = Convert.ToDouble(retorno.Dados.total.Replace(',', '.'), CultureInfo.InvariantCulture);

					var item = new ItemPedidoCommand();
					item.Ean = retorno.Dados.ean;
					item.Nome = retorno.Dados.nomeitem;
					item.Quantidade = Convert.ToInt32(retorno.Dados.quantidade);
					item.Sku = retorno.Dados.skuitem;
					item.ValorUnitario = Convert.ToDouble(retorno.Dados.precounitario.Replace(',', '.'), CultureInfo.InvariantCulture);
					itemPedidoCommand.Add(item);
				}
				
				GerarPixCommand dadosPix = new GerarPixCommand()
				{
					CalendarioCobranca = calendarioCobrancaCommand,
					CnpjEmissor = cnpjEmissor,
					Comprador = compradorCommand,
					DetalhamentoCobranca = detalhamentoCobrancaCommand,
					NomeCaixa = nomeCaixa,
					NumeroReferenciaPedidoPdv = numeroReferencia,
					ValorTotalPedido = valorTotalPedido,
					ItensPedido = itemPedidoCommand
				};
				
				return dadosPix;
			}
			catch (Exception erro)
			{
				// Only the inner exception's message is kept in the new message. The inner
				// exception itself is not attached.
				throw new Exception("Erro ao preencher parâmetros do depara para envio do pix. Detalhe: " + erro.Message);
			}
		}
	}
}
