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
			string currentPrinterName = MainWindow.ReadCurrentPrinterName();
			this.RefreshPrinterList(currentPrinterName);
		}

	private static string ReadCurrentPrinterName()
	{
		string result;
		try
		{
			string xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.config"));
			// A missing element or bad XML lands in the catch below and yields an empty name,
			// meaning no default.
			string text = XDocument.Parse(xml).FindElement("ePrintPrinterDefault").ValueOrDefault();
			result = text;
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
			// Passes a fresh CancelEventArgs, so setting Cancel on "No" has no effect; the window
			// stays open only because Shutdown is skipped.
			this.Window_Closing(sender, new CancelEventArgs());
		}

		private void RefreshPrinterList(string currentPrinterName)
		{
			this.PrinterList.Clear();
			foreach (string printerName in PrinterSettings.InstalledPrinters)
			{
				this.PrinterList.Add(new Printer
				{
					PrinterName = printerName,
					Selected = (printerName == currentPrinterName)
				});
			}
			// Fires only when a non-blank saved name matches no installed printer; an empty or
			// unreadable config never warns.
			bool flag = !string.IsNullOrWhiteSpace(currentPrinterName) && !this.PrinterList.Exists((Printer x) => x.PrinterName == currentPrinterName);
			if (flag)
			{
				global::System.Windows.MessageBox.Show("A impressora anteriormente marcada para uso não está mais instalada no sitema operacional. O arquivo de configuração será automaticamente atualizado.", "JalvaTec Forms Settings");
				this.LimparPrinterSelecionada();
				// Rewrites the config with an empty default at startup, without asking, and clears
				// the unsaved flag set just above.
				this.SalvarArquivo(string.Empty);
			}
			this.listPrinters.ItemsSource = this.PrinterList;
		}

		private void ButtonSalvar_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			Printer printer = this.PrinterList.Find((Printer x) => x.Selected);
			string text = (printer != null) ? printer.PrinterName : string.Empty;
			bool flag = !string.IsNullOrEmpty(text);
			if (flag)
			{
				bool flag2 = false;
				// Re-enumerates installed printers at save time, since one may have been removed
				// after the list was built.
				foreach (object obj in PrinterSettings.InstalledPrinters)
				{
					string text2 = (string)obj;
					bool flag3 = text2.Equals(text);
					if (flag3)
					{
						flag2 = true;
						break;
					}
				}
				bool flag4 = !flag2;
				if (flag4)
				{
					global::System.Windows.MessageBox.Show("A impressora marcada para uso não está mais instalada no sitema operacional.", "JalvaTec Forms Settings");
					this.LimparPrinterSelecionada();
					// Rebuilds from the file, not from the in-memory list, so the list shows the
					// last saved default until the file is cleared below.
					this.RefreshPrinterList(MainWindow.ReadCurrentPrinterName());
					this.SalvarArquivo(string.Empty);
					return;
				}
			}
			this.SalvarArquivo(text);
			global::System.Windows.MessageBox.Show("Configuração salva com sucesso! Reinicie o serviço do Forms Server para que ela entre em vigor.", "JalvaTec Forms Settings");
		}

		private void SalvarArquivo(string printerName)
		{
			// Escaping keeps names with &, < or > from breaking the XML; an empty name yields an
			// empty element, read back as no default.
			string contents = string.Format("<ePrintSettings><ePrintPrinterDefault>{0}</ePrintPrinterDefault></ePrintSettings>", global::System.Security.SecurityElement.Escape(printerName));
			// Written in the application's folder, where ePrint (installed beside it) reads it.
			File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer.config"), contents);
			this.changesNotSaved = false;
		}

		private void ButtonLimparSelecao_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			bool flag = global::System.Windows.MessageBox.Show("Deseja limpar a seleção?", "Confirmação", global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Question) == global::System.Windows.MessageBoxResult.Yes;
			if (flag)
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
			// Printer raises no change notifications, so the source is reset to make the template
			// re-read Selected.
			this.listPrinters.ItemsSource = null;
			this.listPrinters.ItemsSource = this.PrinterList;
			this.changesNotSaved = true;
		}

		private void ButtonSelecionar_Click(object sender, global::System.Windows.RoutedEventArgs e)
		{
			bool flag = this.listPrinters.Items.Count > 0 && this.listPrinters.SelectedItem != null;
			if (flag)
			{
				foreach (Printer printer in this.PrinterList)
				{
					// Leaves exactly one printer marked, matched by name; duplicate names would
					// all be marked.
					printer.Selected = (printer.PrinterName == (this.listPrinters.SelectedItem as Printer).PrinterName);
				}
				this.listPrinters.ItemsSource = null;
				this.listPrinters.ItemsSource = this.PrinterList;
				this.changesNotSaved = true;
			}
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			bool flag = this.changesNotSaved;
			if (flag)
			{
				global::System.Windows.MessageBoxResult messageBoxResult = global::System.Windows.MessageBox.Show("As configurações não foram salvas. Deseja prosseguir?", "Confirmação", global::System.Windows.MessageBoxButton.YesNo, global::System.Windows.MessageBoxImage.Question);
				global::System.Windows.MessageBoxResult messageBoxResult2 = messageBoxResult;
				global::System.Windows.MessageBoxResult messageBoxResult3 = messageBoxResult2;
				if (messageBoxResult3 != global::System.Windows.MessageBoxResult.Yes)
				{
					e.Cancel = true;
				}
				else
				{
					// Shutdown is called from inside Closing, so every exit path through here ends
					// the whole application.
					global::System.Windows.Application.Current.Shutdown();
					this.changesNotSaved = false;
				}
			}
			else
			{
				global::System.Windows.Application.Current.Shutdown();
			}
		}

		private bool changesNotSaved = false;
	}
}
