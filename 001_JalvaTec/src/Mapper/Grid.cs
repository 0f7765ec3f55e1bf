/*
 * Lays text out as a character grid on a double-buffered panel. setDocument stores each character
 * with its column and row in a one-table DataSet and sizes the panel from the longest line and the
 * line count. OnPaint draws a dotted grid of 13 by 15 pixel cells with each character at its cell,
 * and GetValue reads a run of cells back as a string. When the mouse enters an Item added to the
 * panel, its pixel bounds become row, column and length, and these are raised through GetPosition
 * with the text under it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

namespace JalvaTec.Mapper 
{
	public class Grid : System.Windows.Forms.Panel
	{
		private System.ComponentModel.Container components = null;

		public Grid()
		{

			// ResizeRedraw repaints the whole panel on every size change, which OnPaint triggers
			// itself; double buffering keeps those repaints from flickering.
			this.SetStyle(ControlStyles.ResizeRedraw | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, true );

			InitializeComponent();

			ControlAdded += new ControlEventHandler(Grid_ControlAdded);
		}

		#region Clean up any resources being used.

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		public delegate void ReturnPosition(ButtonPosition e);
		public event ReturnPosition GetPosition;

		protected static Font fontString = new Font("Courier New",11);

		/// <summary>
		/// Holds at most one table, with a string value column and Int32 x and y columns, one row
		/// per character; it stays empty until setDocument gets non-empty text.
		/// </summary>
		private DataSet dsFile = new DataSet();
		private Size sizeTam = new Size(0,0);
		
		public void setDocument(string FileText){
			// An empty string changes nothing, so the previous document and size stay; FileText
			// must not be null.
			if (FileText.Length > 0){
				dsFile.Tables.Clear();
				System.Data.DataTable dt = new DataTable();
				dt.Columns.Add("value");
				dt.Columns.Add("x",System.Type.GetType("System.Int32"));
				dt.Columns.Add("y",System.Type.GetType("System.Int32"));
				dsFile.Tables.Add(dt);
				
				DataRow dr;

				int xCoordenate, yCoordenate;
				xCoordenate = 0;
				yCoordenate = 0;

				int iHeight = 13;
				int cCont = 1;
			
				// Splitting on each of '\r' and '\n' makes every piece a row, empty ones included:
				// "AB\r\nC" gives "AB", "" and "C", so C lands at y = 2.
				string[] lines = FileText.Split(new char[2] {'\r', '\n'});
				char[] chars = null;
				
				foreach (string line in lines)
				{
					for (int i = 0; i < line.Length; i++)
					{
						chars = new char[1];
						chars[0] = line[i];
						
						cCont ++;

						if ('\n' != chars[0])
						{
							dr = dsFile.Tables[0].NewRow();
							dr[0] = chars[0].ToString();
							dr[1] = xCoordenate;
							dr[2] = yCoordenate;						

							dsFile.Tables[0].Rows.Add(dr);
							xCoordenate++;
						}
						
					}
					
					yCoordenate ++;
					xCoordenate = 0;
					
					// cCont ends at the line length plus one, so iHeight becomes the longest line
					// plus one, never below 13: a 20-character line gives 21 and a width of 273
					// pixels.
					if(cCont > iHeight)
					{
						iHeight = cCont;
					}

					cCont = 1;
				}
				
				
				if (yCoordenate.Equals(0))
				{
					yCoordenate = 1;				
				}
				
				if (cCont > iHeight)
				{
					iHeight = cCont;
				}
				
				sizeTam.Width = iHeight * 13;
				sizeTam.Height = yCoordenate * 15;

				// Resets the panel to its default 256 by 150 size; the next OnPaint applies
				// sizeTam.
				InitializeComponent();
			}
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Size = new System.Drawing.Size(256, 150);
				
		}
		#endregion

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			int i, j;
			Pen pen = new Pen(Color.DarkSlateGray);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			Point pointX1, pointX2;
			int aWidth = this.Width;
			int aHeight = this.Height;
			
			// The lines mark the 13 by 15 pixel cells whose origins, x*13 and y*15, place the
			// characters below.
			i = 13;
			while (i <= aWidth)
			{
				pointX1 = new Point(i,0);
				pointX2 = new Point( i ,aHeight);
				e.Graphics.DrawLine(pen , pointX1 , pointX2 );
				i = i + 13;
			}		
			
			for (j = 14; j <= aHeight; j += 15)
			{
				pointX1 = new Point(0, j);
				pointX2 = new Point(aWidth, j);
				e.Graphics.DrawLine(pen , pointX1 , pointX2 );
			}
			pen.Dispose();

			if (dsFile.Tables.Count > 0)
			{
				for (i=0; i<dsFile.Tables[0].Rows.Count;i++)
				{
					e.Graphics.DrawString(dsFile.Tables[0].Rows[i]["value"].ToString(),fontString, Brushes.Black, new PointF(int.Parse(dsFile.Tables[0].Rows[i]["x"].ToString())*13, int.Parse(dsFile.Tables[0].Rows[i]["y"].ToString())*15));
				}
			}

			// The panel takes the size computed by setDocument on each paint; before any document
			// sizeTam is 0 by 0, so the panel shrinks to nothing.
			this.Width = sizeTam.Width;
			this.Height = sizeTam.Height;

			
		}

		public string GetValue(int intLine,int intBegin,int intEnd)
		{		
			string value = "";
			string order = "y, x";
			// The numbers are quoted and Select converts them to the Int32 columns; rows come back
			// sorted by y then x, so the text reads left to right.
			string filter = "y = '" + intLine.ToString() + "' AND x >= '" + intBegin.ToString() + "' AND x <= '" + intEnd.ToString() + "'";
			if (dsFile.Tables.Count == 0)
			{
				return value;
			}
			DataRow[] drs = dsFile.Tables[0].Select (filter, order);

			for (int i=0; i < drs.Length; i++)
			{
                if (drs[i]["value"].ToString() != "\r")
                {
				    value += drs[i]["value"].ToString();
                }
			}

			return value.Trim();
		}

        private void ButtonMouse(Object sender, System.EventArgs e)
		{
			Item bn = (Item)sender;

			// An Item at Left 26, Top 30 and Width 65 gives row 2, column 2 and length 5, so
			// GetValue reads columns 2 to 6 of row 2.
			int row= bn.Top / 15;
			int col = bn.Left / 13;
			int lenButton = bn.Width/13;
			string value="";

			value = GetValue(row, col, col + lenButton -1);
			ButtonPosition bp = new ButtonPosition(row.ToString(), col.ToString(), lenButton.ToString(),value);
			
			if (GetPosition != null)
			{
				GetPosition(bp);
			}
		}

		private void Grid_ControlAdded(object sender, ControlEventArgs e)
		{
			// The types must match exactly, so subclasses of Item are not hooked.
			if(e.Control.GetType() == typeof(Item))
			{
				e.Control.MouseEnter += new System.EventHandler(ButtonMouse);
			}
		}
	}
}
