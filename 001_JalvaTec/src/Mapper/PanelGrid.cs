namespace JalvaTec.Mapper
{
	#region Importações
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	#endregion

	/// <summary>
	/// Define o a estrutura do Grid.
	/// </summary>
	public class PanelGrid : System.Windows.Forms.UserControl
	{
		#region Métodos Privados
		private System.ComponentModel.Container components = null;
		private string _FileText = string.Empty;
		private Grid objGrid = new Grid();
		#endregion
		#region Métodos Públicos
		/// <summary>
		/// Construtor.
		/// </summary>
		public PanelGrid()
		{
			// Runs first so the designer settings (AutoScroll, size) are in place before the grid
			// child is added and the handlers are wired.
			InitializeComponent();
			// Repaint on resize and paint through a double buffer, so the grid does not flicker
			// while items are dragged over it.
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.Controls.Add(objGrid);
			// The grid's position events are forwarded to GetValues subscribers, so callers only
			// need to listen on this panel.
			objGrid.GetPosition += new Grid.ReturnPosition(objGrid_GetPosition);
			this.AllowDrop = true;
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PanelGrid_DragDrop);
			this.DragEnter   += new System.Windows.Forms.DragEventHandler(this.PanelGrid_DragEnter);

			// The same drop handler serves drops on the grid child, because a drop over the grid
			// reaches the grid, not the panel.
			objGrid.DragDrop +=new System.Windows.Forms.DragEventHandler(this.PanelGrid_DragDrop);
			// Over the grid the effect is Move, while over the bare panel it is Copy.
			objGrid.DragEnter   += new System.Windows.Forms.DragEventHandler(this.objGrid_DragEnter);
		}
		#endregion
		#region Propriedades
		/// <summary>
		/// Texto do Arquivo de Entrada.
		/// </summary>
		[
		System.ComponentModel.Category("Propriedades do Painel"),
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Bindable(true),
		System.ComponentModel.Description("Texto do arquivo")
		]	
		public string FileText
		{ 
			get
			{
				try
				{
					return _FileText;
				}
				catch
				{
					return "";
				}
			}
			set
			{
				_FileText = value;
				// Every assignment pushes the text to the grid, so setting the same text again
				// reloads the document.
				this.objGrid.setDocument (this._FileText);
			}
		}
		#endregion
	
		#region Funções Padrão do Windows Form Designer
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AllowDrop = true;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "PanelGrid";
			this.Size = new System.Drawing.Size(272, 176);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		/// <summary>
		/// Tipo delegate para o eventhandler.
		/// </summary>
		public delegate void ReturnPosition(ButtonPosition e);
		//Esse evento é disparado quando um controle está na area do grid
		/// <summary>
		/// Obtem a posição do controle na página.
		/// </summary>
		public event ReturnPosition GetValues;
		/// <summary>
		/// Metodo que fica esperando o envio da posição pelo evento.
		/// </summary>
		/// <param name="e">Tipo de button no qual obetemos as suas posições no grid.</param>
		private void objGrid_GetPosition(ButtonPosition e)
		{
			if (GetValues != null) 
			{
				GetValues(e);
			}
		}

		#region Métodos Privados
		/// <summary>
		/// Drops an Item onto the grid. An item already parented to the grid is ignored, so
		/// dragging a placed item does not duplicate its rows.
		/// </summary>
		private void PanelGrid_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The drag data must hold an Item; any other payload leaves objItem null and the next
			// line throws.
			Item objItem = (Item)e.Data.GetData(typeof(Item));

			if (objItem.Parent != objGrid) {
				System.Drawing.Point point = PointToClient(new Point(e.X,e.Y));
				// Subtracting AutoScrollPosition (zero or negative) turns the client point into a
				// position on the scrolled content.
				PointF pnt = new PointF(point.X-AutoScrollPosition.X,point.Y-AutoScrollPosition.Y);

				objItem.Parent = objGrid; //colocando o objetc dentro da página
				objItem.BringToFront();
				objItem.Actived = true;
				// Snaps to the 13 x 15 pixel character cell. Example: X = 40 gives 40 - 40 % 13 =
				// 39, column 3. pnt.X is formatted with ToString and parsed back, so a fractional
				// value that prints as a decimal would make int.Parse throw.
				objItem.Left = int.Parse(pnt.X.ToString())-int.Parse(pnt.X.ToString())%13;
				objItem.Top  = int.Parse(pnt.Y.ToString())-int.Parse(pnt.Y.ToString())%15;
				// One character is 13 pixels wide. Example: strLenght "10" gives 130 pixels.
				objItem.Width = GetLenght(objItem.strLenght)*13;

				// An item that would run past the right edge is pulled back inside, leaving one
				// spare cell (13 pixels) on the right.
				if ((objItem.Left+objItem.Width)>this.objGrid.Width) 
				{
					objItem.Left  = objGrid.Width-objItem.Width-13;
				}
				
				// Caso Controle composto....
				if (objItem.countDetail >0 ) 
				{
					// Asks how many rows to create. The dialog receives countDetail, and the value
					// it returns becomes countDetailActual.
					DialogCount frmCount = new DialogCount(objItem.countDetail);
					frmCount.ShowDialog ();
					int value = frmCount.Value;					
					objItem.countDetailActual = value;
					frmCount.Dispose ();
					
					// The copies are stacked one row (15 pixels) below each other. The dropped
					// item is row 0, so value n adds n - 1 copies named Name.1 to Name.(n-1).
					int ypos = objItem.Top+15;
					for (int i=1 ; i <value;i++ ) 
					{
						Item nextItem = new Item();
						nextItem.Detail = true;
						nextItem.Text       = objItem.Text;
						nextItem.Name     = objItem.Name+"."+i;
						nextItem.DataType = objItem.DataType;
						nextItem.SpecialType = objItem.SpecialType;
						nextItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
						nextItem.Parent   = objItem.Parent;
						nextItem.strLenght = objItem.strLenght;
						objGrid.Controls.Add (nextItem);
						nextItem.Left     = objItem.Left;
						nextItem.Top      = ypos;
						nextItem.Width    = objItem.Width;
						ypos = nextItem.Top+15;			

					}
					
					// Atribuindo o ContextMenu referente a esse item não poder ser
					// Arrastado separadamente!
					objItem.Name=objItem.Name+".0";
					System.Windows.Forms.ContextMenu cmenu = new System.Windows.Forms.ContextMenu();
					cmenu.MenuItems.Add (0,new System.Windows.Forms.MenuItem("Remover todos",new System.EventHandler(this.mnuRemoverVetor)));
					objItem.ContextMenu = cmenu;
				}
				else 
				{
					// Um único item.. menu de contexto de acordo...
					System.Windows.Forms.ContextMenu cmenu = new System.Windows.Forms.ContextMenu();
					cmenu.MenuItems.Add (0,new System.Windows.Forms.MenuItem("Remover",new System.EventHandler(this.mnuRemover)));
					objItem.ContextMenu = cmenu;
				}
			}
		}

		private void PanelGrid_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = System.Windows.Forms.DragDropEffects.Copy;
		}

		private void objGrid_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = System.Windows.Forms.DragDropEffects.Move;
		}
		#endregion

		#region Metodos Estáticos
		/// <summary>
		/// Width in characters. "a,b,c" sums its parts and adds one per comma. Example: "5,2" gives
		/// 5 + 2 + 1 = 8. A single value is parsed as it stands, and any part that is not a number
		/// throws.
		/// </summary>
		private static int GetLenght(string strValue) 
		{
			int X=0;
			string[] words = strValue.Split (new char[] {','});
			if (words.Length > 1)
			{
				for ( int i = 0; i < words.Length; i++) 
				{
					X+=  int.Parse (words[i].ToString());
				}
				X=X+(words.Length-1);
			}
			else 
			{
				X = int.Parse (strValue);
			}
			return X;
		}
		#endregion

		#region Handler dos menus de contexto de um controle no grid
		/// <summary>
		/// Tira o controle da página e joga ele na posição inicial do PanelGrid.
		/// </summary>
		/// <param name="sender">Controle na parte do grid.</param>
		/// <param name="e">Argumentos.</param>
		public void mnuRemover(object sender, System.EventArgs e)
		{
			//Remove o item da página e da lista de itens a serem mapeados
			Item clickedNenu = (Item)((System.Windows.Forms.Menu)sender).GetContextMenu().SourceControl;
			// Sends the item back to its source container. Its position is the saved intLeft and
			// intTop shifted by that page's scroll offset.
			clickedNenu.Parent = clickedNenu.strParent;
			clickedNenu.Height = 15;
			clickedNenu.Width = 169;
			clickedNenu.Left = clickedNenu.intLeft+clickedNenu.tPage.AutoScrollPosition.X;
			clickedNenu.Top = clickedNenu.intTop+clickedNenu.tPage.AutoScrollPosition.Y;
			clickedNenu.Actived=false;
		}

		/// <summary>
		/// Tira o controle da página e joga ele na posição inicial do PanelGrid.
		/// No caso da técnica de múltiplos, ele remove todos os controles.
		/// </summary>
		/// <param name="sender">Controle na parte do grid.</param>
		/// <param name="e">Argumentos.</param>
		public void mnuRemoverVetor(object sender, System.EventArgs e)
		{ 
			// Disposes copies 1 to countDetailActual - 1 and then returns the head item. A copy
			// that cannot be found is skipped by the empty catch, because FindObject returns null.
			Item clickedNenu = (Item)((System.Windows.Forms.Menu)sender).GetContextMenu().SourceControl;				
			for (int i=1; i< clickedNenu.countDetailActual ; i++) 
			{
				try 
				{
					Item wkItem = FindObject(clickedNenu.Name.Replace(".0","")+"."+i.ToString());
					wkItem.Dispose ();
				}
				catch{}						
			}
			clickedNenu.Parent = clickedNenu.strParent;
			clickedNenu.Height = 15;
			clickedNenu.Width = 169;
			clickedNenu.Left = clickedNenu.intLeft+clickedNenu.tPage.AutoScrollPosition.X;
			clickedNenu.Top = clickedNenu.intTop+clickedNenu.tPage.AutoScrollPosition.Y;
			// The ".0" suffix is removed, so the item can be dropped again and numbered afresh.
			clickedNenu.Name = clickedNenu.Name.Replace(".0","");
			clickedNenu.Actived=false;
		}


		/// <summary>
		/// Returns the last grid control with that exact name, or null if none has it. It throws if
		/// the matching control is not an Item.
		/// </summary>
		private Item FindObject(string strObject) 
		{
			Item objP = null;				
			for (int i=0 ; i<this.objGrid.Controls.Count;i++ ) 
			{
				if ( this.objGrid.Controls[i].Name == strObject) 
				{
					objP = (Item)(this.objGrid.Controls[i]);
				}
			}
			return objP;
		}
		#endregion
		#region Métodos Protegidos
		/// <summary>
		/// Representa a fonte usada na PanelGrid.
		/// </summary>
		protected static Font fontString = new Font("Courier New",11);
		#endregion
	}
}
