/*
 * Lets the user pick an installed Windows printer and stores its name in printer.config as an
 * ePrintPrinterDefault element inside ePrintSettings. At startup the stored name is read and the
 * installed-printer list is rebuilt with that entry marked. The selection buttons change only the
 * in-memory Printer objects and set the unsaved flag; saving writes the file and clears the flag.
 * If a stored or chosen printer is no longer installed, the user is warned, the selection is
 * cleared and an empty name is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Xml.Linq;
using JalvaTec.Util;

namespace JalvaTec.eForms.FormsSettings
{
	public partial class MainWindow : global::System.Windows.Window
	{
		public List<Printer> PrinterList { get; set; }

		public MainWindow()
		{
			this.InitializeComponent();
			this.PrinterList = new List<Printer>();
			// The name has to be read before the list is built, because RefreshPrinterList uses it
			// to mark the matching entry.
			string currentPrinterName = MainWindow.ReadCurrentPrinterName();
			this.RefreshPrinterList(currentPrinterName);
		}

	private static string ReadCurrentPrinterName()
	{
		string result;
		// Any failure while reading or parsing, including a missing file, logs an informational
		// event and returns an empty string, which means no printer is chosen.
		try
		{
			string xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.config"));
			result = XDocument.Parse(xml).FindElement("ePrintPrinterDefault").ValueOrDefault();
		}
		catch
		{
			uUtil.WriteMessageOnEventViewer("Não foi prossíel obter a impressora default do arquivo printer.config", EventLogEntryType.Information, "JalvaTec Forms Settings");
			result = string.Empty;
		}
		return result;
	}

		private void ButtonSair_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			// Reuses the closing logic, but the Cancel flag on this new args object is never read,
			// so answering No just leaves the window open because Shutdown is not reached.
			this.Window_Closing(sender, new CancelEventArgs());
		}

		private void RefreshPrinterList(string currentPrinterName)
		{
			this.PrinterList.Clear();
			// The == comparison is ordinal and case-sensitive, so a stored name that differs only
			// in case marks nothing and triggers the stale-name path below.
			foreach (string printerName in PrinterSettings.InstalledPrinters)
			{
				this.PrinterList.Add(new Printer
				{
					PrinterName = printerName,
					Selected = (printerName == currentPrinterName)
				});
			}
			// A non-blank stored name that matches no installed printer is stale, so the file is
			// rewritten with an empty name.
			if (!string.IsNullOrWhiteSpace(currentPrinterName) && !this.PrinterList.Exists((Printer x) => x.PrinterName == currentPrinterName))
			{
				global::System.Windows.MessageBox.Show("A impressora anteriormente marcada para uso não está mais instalada no sitema operacional. O arquivo de configuração será automaticamente atualizado.", "JalvaTec Forms Settings");
				this.LimparPrinterSelecionada();
				this.SalvarArquivo(string.Empty);
			}
			this.listPrinters.ItemsSource = this.PrinterList;
		}

		private void ButtonSalvar_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			Printer printer = this.PrinterList.Find((Printer x) => x.Selected);
			string printerName = (printer != null) ? printer.PrinterName : string.Empty;
			if (!string.IsNullOrEmpty(printerName))
			{
				bool installed = false;
				// The check is repeated at save time because the printer may have been removed
				// after the list was loaded.
				foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
				{
					if (installedPrinter.Equals(printerName))
					{
						installed = true;
						break;
					}
				}
				if (!installed)
				{
					global::System.Windows.MessageBox.Show("A impressora marcada para uso não está mais instalada no sitema operacional.", "JalvaTec Forms Settings");
					this.LimparPrinterSelecionada();
					// The list is rebuilt from the name still in the file, then an empty name is
					// written and the success message is skipped.
					this.RefreshPrinterList(MainWindow.ReadCurrentPrinterName());
					this.SalvarArquivo(string.Empty);
					return;
				}
			}
			this.SalvarArquivo(printerName);
			global::System.Windows.MessageBox.Show("Configuração salva com sucesso! Reinicie o serviço do Forms Server para que ela entre em vigor.", "JalvaTec Forms Settings");
		}

		private void SalvarArquivo(string printerName)
		{
			// Escape turns characters such as & and < into entities, so a printer name containing
			// them still gives well-formed XML.
			string contents = string.Format("<ePrintSettings><ePrintPrinterDefault>{0}</ePrintPrinterDefault></ePrintSettings>", global::System.Security.SecurityElement.Escape(printerName));
			// Written in the application's folder, where ePrint (installed beside it) reads it.
			File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.config"), contents);
			this.changesNotSaved = false;
		}

		private void ButtonLimparSelecao_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			if (global::System.Windows.MessageBox.Show("Deseja limpar a seleção?", "Confirmação", global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Question) == global::System.Windows.MessageBoxResult.Yes)
			{
				this.LimparPrinterSelecionada();
			}
		}

		private void LimparPrinterSelecionada()
		{
			this.PrinterList.ForEach(delegate(Printer x)
			{
				x.Selected = false;
			});
			// Printer raises no change notifications, so detaching and reattaching the source
			// makes the list redraw the new Selected values.
			this.listPrinters.ItemsSource = null;
			this.listPrinters.ItemsSource = this.PrinterList;
			this.changesNotSaved = true;
		}

		private void ButtonSelecionar_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			if (this.listPrinters.Items.Count > 0 && this.listPrinters.SelectedItem != null)
			{
				foreach (Printer printer in this.PrinterList)
				{
					// Marks the highlighted printer and unmarks all the others, so only one
					// printer is selected.
					printer.Selected = (printer.PrinterName == (this.listPrinters.SelectedItem as Printer).PrinterName);
				}
				this.listPrinters.ItemsSource = null;
				this.listPrinters.ItemsSource = this.PrinterList;
				this.changesNotSaved = true;
			}
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			if (this.changesNotSaved)
			{
				global::System.Windows.MessageBoxResult messageBoxResult = global::System.Windows.MessageBox.Show("As configurações não foram salvas. Deseja prosseguir?", "Confirmação", global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Question);
				if (messageBoxResult != global::System.Windows.MessageBoxResult.Yes)
				{
					e.Cancel = true;
				}
				else
				{
					global::System.Windows.Application.Current.Shutdown();
					this.changesNotSaved = false;
				}
			}
			else
			{
				global::System.Windows.Application.Current.Shutdown();
			}
		}

		/// <summary>
		/// Set by selection changes that are not yet written to printer.config, and reset by
		/// SalvarArquivo.
		/// </summary>
		private bool changesNotSaved = false;
	}
}
