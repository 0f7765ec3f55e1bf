/*
 * A label that a user either drags out as a copy through drag-and-drop or, when Actived is true,
 * moves and resizes in place through a DragDrop.MouseMove helper. A left press picks sizing or
 * moving by whether it lands within 4 pixels of the right edge. It hides the colours while the
 * gesture runs, and the release ends it and restores the detail colour. The Detail flag switches
 * that colour between green and blue through detailColor. SetDefaultPosition stores coordinates
 * and the current parent in the fields behind intLeft, intTop and strParent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using inPactum.WindowsForms.Controls;

namespace JalvaTec.Mapper
{
    public class Item : Label
    {
        private System.ComponentModel.IContainer components;
        private Timer tTimer;

        /// <summary>
        /// The helper that does the moving and sizing. It receives tTimer, whose Tick handler calls
        /// ToNewPosition on it every 50 ms while the timer is enabled.
        /// </summary>
        private DragDrop.MouseMove mMove;

        private bool _actived = false;
        private bool _detail = false;
        private int _countDetail = 0;
        private int _countDetailActual = 0;
        private Color _detailColor = Color.Green;
        private int _intLeft;
        private int _intTop;
        private Control _strParent;
        private string _dataType = "";
        private string _specialType = "";
        private string _strLenght = "0";

        public System.Windows.Forms.TabPage tPage;

        public Item()
        {
            InitializeComponent();

            // This has to run after InitializeComponent, because tTimer is created there and would
            // otherwise still be null when passed to the helper.
            mMove = new DragDrop.MouseMove(tTimer);

            // Double buffering with all painting in WM_PAINT reduces flicker while the label is
            // repainted during drags.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #region "->> Propriedades ->>"

        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(false)]
        [Description("Movimento")]
        public bool Actived
        {
            get { return _actived; }
            set { _actived = value; }
        }

        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(false)]
        [Description("Item de Detalhes")]
        public bool Detail
        {
            get { return _detail; }
            // The colour is set through detailColor, so BackColor changes at once: false gives
            // green and true gives blue.
            set
            {
                _detail = value;

                if (value == false)
                {
                    this.detailColor = Color.Green;
                }
                else
                {
                    this.detailColor = Color.Blue;
                }
            }
        }
        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(0)]
        [Description("Número de Detalhes")]
        public int countDetail
        {
            get { return _countDetail; }
            set { _countDetail = value; }
        }
        public int countDetailActual
        {
            get { return _countDetailActual; }
            set { _countDetailActual = value; }
        }
        public int intLeft
        {
            get { return _intLeft; }
            set { _intLeft = value; }
        }
        public int intTop
        {
            get { return _intTop; }
            set { _intTop = value; }
        }
        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(0)]
        [Description("Número de Detalhes")]
        public Color detailColor
        {
            get { return _detailColor; }
            // The value is also the colour the mouse handlers restore after a gesture or when the
            // pointer leaves. Setting it mid-gesture shows it immediately, until the next mouse
            // move hides it again.
            set
            {
                _detailColor = value;
                this.BackColor = value;
            }
        }
        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(0)]
        [Description("DataType")]
        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(0)]
        [Description("SpecialType")]
        public string SpecialType
        {
            get { return _specialType; }
            set { _specialType = value; }
        }
        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(0)]
        [Description("Tamanho Máximo")]
        public string strLenght
        {
            get { return _strLenght; }
            set { _strLenght = value; }
        }
        [Bindable(true)]
        [Category("Propriedades do Item")]
        [DefaultValue(0)]
        [Description("Controle Parent")]
        public System.Windows.Forms.Control strParent
        {
            get { return _strParent; }
            set { _strParent = value; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes tTimer, because the timer was created inside
            // it.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region "Designer Generated Code"
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tTimer = new System.Windows.Forms.Timer(this.components);
            //
            // tTimer
            //
            this.tTimer.Interval = 50;
            this.tTimer.Tick += new System.EventHandler(this.tTimer_Tick);
            //
            // Item
            //
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Green;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Size = new System.Drawing.Size(169, 15);
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Item_MouseMove);
            this.MouseLeave += new System.EventHandler(this.Item_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
        }
        #endregion

        private void tTimer_Tick(object sender, System.EventArgs e)
        {
            mMove.ToNewPosition(); //codigo que realmente movimenta... !!!
        }
        private void Item_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_actived)
            {
                Control control1;

                control1 = (Control)sender;

                control1.BringToFront();

                if (e.Button == MouseButtons.Left)
                {
                    // This is a right-edge band 5 pixels wide. With the default width of 169, X
                    // from 165 to 169 starts sizing, while X = 100 starts moving.
                    if ((e.X <= control1.Width) && (e.X >= (control1.Width - 4)))
                    {
                        //esta movimentando os "tamanhos"

                        mMove.Sizing = true;

                        this.BackColor = Color.Transparent;
                        this.ForeColor = Color.Transparent;
                    }
                    else
                    {
                        //esta alterando "posicoes"
                        mMove.Moving = true;

                        this.BackColor = Color.Transparent;
                        this.ForeColor = Color.Transparent;
                    }

                    //arrasta o proprio item que esta clicando, com posicoes relativas
                    mMove.Begin((Control)sender, e.X, e.Y);

                }
            }
            else
            {
                // When the item is not Actived, a press of any button starts a drag-and-drop
                // carrying the item itself and allowing only Copy. This call does not return until
                // the drop ends.
                this.DoDragDrop(this, DragDropEffects.Copy);
            }
        }
        private void Item_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //pode mover, soltou, logo, finaliza a acao, permite o mesmo movimentar em uma proxima oportunidade.
            if (_actived)
            {
                if (e.Button == MouseButtons.Left)
                {
                    mMove.EndIt(); //finalizar o move = false e sizeing = false (para nao continuar ... mesmo depois de soltar o mouse...

                    // The background goes back to _detailColor rather than a fixed colour, so the
                    // green or blue set by Detail survives the transparent gesture state.
                    this.BackColor = _detailColor;
                    this.ForeColor = Color.White;
                }
            }
        }
        private void Item_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //movendo o mouse dentro...

            if (_actived)
            {
                Control de = (Control)sender;

                // Each mouse move while active hides the colours, even with no button pressed.
                // MouseLeave or MouseUp restores them.
                this.BackColor = Color.Transparent;
                this.ForeColor = Color.Transparent;


                //nao esta clicando em nada (mousemove)
                if (e.Button == MouseButtons.None)
                {
                    // This uses the same right-edge band as Item_MouseDown, so the cursor shows
                    // which action a press would start.
                    if ((e.X <= de.Width) && (e.X >= (de.Width - 4)))
                    {
                        this.Cursor = Cursors.NoMoveHoriz;
                    }
                    else
                    {
                        this.Cursor = Cursors.SizeAll;
                    }
                }

                if (e.Button == MouseButtons.Left)
                {
                    // The coordinates are relative to the item, matching those given to Begin.
                    mMove.InProgress(e.X, e.Y);
                    return;
                }
            }
            else
            {
                // An inactive item also goes transparent on hover. MouseLeave restores it because
                // the helper's flags stay false.
                this.BackColor = Color.Transparent;
                this.ForeColor = Color.Transparent;
            }
        }

        private void Item_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Arrow;

            // While a move or size is running, the pointer can leave the label's bounds. In that
            // case the colours stay hidden and Item_MouseUp restores them.
            if ((mMove.Sizing == false) && (mMove.Moving == false))
            {
                this.BackColor = _detailColor;
                this.ForeColor = Color.White;
            }
        }

        public void SetDefaultPosition(int Left, int Top)
        {
            _intLeft = Left;
            _intTop = Top;
            // The parent is captured at call time, so calling this before the item is added to a
            // control leaves strParent null.
            _strParent = this.Parent;

        }
    }
}
