/*
 * Moves or resizes a mapper Item on its parent, snapping to a 13-pixel horizontal and 15-pixel
 * vertical grid. Begin stores the item and the grab point, and the caller sets Moving or Sizing.
 * InProgress records the latest mouse data and enables the shared timer. ToNewPosition applies
 * that data to the item. EndIt copies the final width or position to the item's numbered detail
 * rows, clears both flags and stops the timer. Begin must run first, because every other method
 * dereferences the stored control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DragDrop
{
    public class MouseMove
    {
        /// <summary>
        /// While moving, this is the offset from the grab point; while sizing, it is the raw mouse
        /// x, which ToNewPosition treats as the requested width.
        /// </summary>
        public int curX;
        public int curY;
        /// <summary>
        /// Grab point recorded by Begin and subtracted from each mouse position while moving.
        /// </summary>
        public int lastX;
        public int lastY;
        private JalvaTec.Mapper.Item control;
        /// <summary>
        /// Set by the caller. If Moving and Sizing are both set, ToNewPosition resizes only, and
        /// InProgress leaves curX holding the raw x.
        /// </summary>
        public Boolean Moving;
        public Boolean Sizing;
        private Timer timer;

        /// <summary>
        /// The timer stays off until a move or resize is in progress. WinForms intervals are in
        /// milliseconds, so 30 means about 33 ticks a second.
        /// </summary>
        public MouseMove(Timer tmr)
        {
            tmr.Enabled = false;
            tmr.Interval = 30;
            timer = tmr;
        }

        public void Begin(Control c, int x, int y)
        {
            // Throws InvalidCastException if the control is not an Item.
            control = ((JalvaTec.Mapper.Item)c);
            lastX = x;
            lastY = y;
        }

        public void InProgress(int x, int y)
        {
            if (Moving)
            {

                timer.Enabled = true;
                // Example: grabbed at x 5, mouse now at 30, so curX is 25 and is added to Left
                // later.
                curX = x - lastX;
                curY = y - lastY;
            }

            if (Sizing)
            {
                timer.Enabled = true;
                curX = x;
            }
        }

        public void EndIt()
        {
            if (Sizing)
            {
                if (control.Detail)
                {
                    if (control.countDetailActual > 0)
                    {
                        // Detail rows are numbered siblings: for a control named "Field.0" with
                        // countDetailActual 3, rows "Field.1" and "Field.2" get the width. Every
                        // such name must exist on the parent, since FindObject returns null
                        // otherwise.
                        for (int i = 1; i < control.countDetailActual; i++)
                        {
                            JalvaTec.Mapper.Item objDetail = FindObject(control.Name.Replace(".0", "") + "." + i.ToString());
                            objDetail.Width = control.Width;
                        }

                    }
                }
            }

            if (Moving)
            {
                if (control.Detail)
                {
                    if (control.countDetailActual > 0)
                    {
                        for (int i = 1; i < control.countDetailActual; i++)
                        {
                            JalvaTec.Mapper.Item objDetail = FindObject(control.Name.Replace(".0", "") + "." + i.ToString());
                            objDetail.Left = control.Left;
                            // Stacks each row 15 pixels below the previous one, which matches the
                            // vertical grid step.
                            objDetail.Top = control.Top + (15 * i);
                        }
                    }
                }
            }

            Moving = false;
            Sizing = false;
            timer.Enabled = false;
        }

        public void ToNewPosition()
        {
            int NewX = control.Left + curX;
            int NewY = control.Top + curY;

            if (Sizing)
            {
                if (curX != control.Width)
                {
                    // This sum equals curX. It is then rounded down to a multiple of 13, so 70
                    // becomes 65, which is 5 cells.
                    int intwidth = control.Width + (curX - control.Width);
                    intwidth = intwidth - (intwidth % 13);

                    // The new width is accepted only if its cell count does not exceed the total
                    // from GetLenght.
                    if (intwidth / 13 <= GetLenght(control.strLenght))
                    {
                        control.Width = intwidth;
                    }

                    // A request below 13 rounds to 0, so the width is reset to one cell.
                    if (control.Width == 0)
                    {
                        control.Width = 13;
                    }
                }
            }
            else if (Moving)
            {
                int soma = 0;
                int somaV = 0;

                int availX = 13;
                int availY = 15;

                // Rounds down to the grid, so NewX 40 gives 39 and NewY 40 gives 30.
                int move = NewX - (NewX % availX);
                int movey = NewY - (NewY % availY);

                if (NewX + (soma * -1) >= 0)
                {
                    if (NewY + (somaV * -1) >= 0)
                    {
                        // With soma and somaV at 0, these checks keep the unsnapped position
                        // inside the parent, allowing 1 pixel of slack at the right and bottom.
                        if ((NewX + (soma * -1)) + control.Width <= (control.Parent.Width + 1))
                        {
                            if (((NewY + (somaV * -1)) + control.Height <= (control.Parent.Height + 1)))
                            {
                                control.Location = new Point(move + (soma % availX), movey + (somaV % availY));
                            }
                        }
                    }
                }
            }
        }

        //Localiza o objeto pela Name.
        private JalvaTec.Mapper.Item FindObject(String strObject)
        {
            // Scans every control on the parent, keeps the last one whose name matches, and
            // returns null if none does.
            JalvaTec.Mapper.Item objItem = null;

            for (int i = 0; i < control.Parent.Controls.Count; i++)
            {
                if (control.Parent.Controls[i].Name == strObject)
                {
                    objItem = (JalvaTec.Mapper.Item)control.Parent.Controls[i];
                }
            }

            return objItem;
        }

        //Retorna o lenght como valor numérico.
        private static int GetLenght(String strValue)
        {
            // "10,2" gives 10 + 2 plus one per comma, which is 13. "8" gives 8. Non-numeric parts
            // make Int32.Parse throw.
            int ret = 0;
            string[] sValue = strValue.Split(new char[] { ',' });

            if (sValue.Length > 1)
            {
                for (int i = 0; i < sValue.Length; i++)
                {
                    ret = ret + Int32.Parse(sValue[i].ToString());
                }
                ret = ret + sValue.Length - 1;
            }
            else
            {
                ret = Int32.Parse(strValue);
            }

            return ret;
        }
    }
}
