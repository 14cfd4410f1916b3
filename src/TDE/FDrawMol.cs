/*
 * A resizable form for drawing a molecular structure on a picture box, driven by that box's mouse,
 * paint and double-click events. It keeps raw pointers to native atom and bond records for the
 * anchor, current and selected items, plus a pointer to the structure formula string. A toolbar
 * offers three toggle buttons, "5", "6" and "B", and at most one of them is pushed at a time. On
 * load the form grows to fit the picture box above a row of buttons, and on each resize the layout
 * is worked out again from ClientSize. Disposing runs the Erase handler before the base form is
 * released.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TDE
{
	/// <summary>
	/// Summary description for FDrawMol.
	/// </summary>
	public unsafe partial class FDrawMol : System.Windows.Forms.Form
	{
		public Point Anchor;
		public Point DrawTo;
		public Point OldPoint;
		/// <summary>
		/// All four native pointers are null until set; the constructor clears them, so nothing is
		/// selected when the form opens.
		/// </summary>
		public Atype * CurrentAtom;
		public Atype * SelectedAtom;
		public Atype * anchorA;
		public Btype * CurrentBond;

        public Btype * SelectedBond;
		public bool Starting;
		public bool Scaling;
		public bool ExitCode;
		public unsafe sbyte * Formula;	// pointer to the string for the molecule's structure
		public bool destroy_formula;
        public CheckBox checkSub;
        private Button bnOK;
		private Button bnCancel;
		private PictureBox pic;
        private Button cmdHelp;
        private Button bnErase;
        private ToolBarButton toolBarC5;
        private ToolBarButton toolBarC6;
        private ToolBarButton toolBarB;
        private ToolBar toolBarMain;
        private System.ComponentModel.Container components = null;

		public FDrawMol()
		{
			//
			// Required for Windows Form Designer support
			//
			bool constructed = false;
			try {
                InitializeComponent();

                anchorA = null;
				SelectedAtom = null;
				CurrentAtom = null;
				SelectedBond = null;
				CurrentBond = null;
				ExitCode = false;
				Scaling = false;
				Starting = false;
				Formula = null;
				destroy_formula = false;
				constructed = true;
			}
            finally
            {
                // If InitializeComponent throws, the partly built form is disposed before the
                // exception leaves the constructor.
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                try
                {
                    OnDestroy();
                    return;
                }
                finally
                {
                    // Runs even if OnDestroy throws; the return above stops base.Dispose(false)
                    // from also running.
                    base.Dispose(disposing);
                }
            }
            base.Dispose(false);
		}

        private void OnDestroy()
        {
            // Calls the Erase button's handler with a null sender and null arguments, so that
            // handler must work without them.
            bnErase_Click(null, null);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            pic = new System.Windows.Forms.PictureBox();
            bnOK = new System.Windows.Forms.Button();
            bnCancel = new System.Windows.Forms.Button();
            cmdHelp = new System.Windows.Forms.Button();
            checkSub = new System.Windows.Forms.CheckBox();
            bnErase = new System.Windows.Forms.Button();
            toolBarMain = new System.Windows.Forms.ToolBar();
            toolBarC5 = new System.Windows.Forms.ToolBarButton();
            toolBarC6 = new System.Windows.Forms.ToolBarButton();
            toolBarB = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // pic
            // 
            this.pic.Location = new System.Drawing.Point(0, 0);
            this.pic.Name = "pic";
            this.pic.Size = new System.Drawing.Size(584, 376);
            this.pic.TabIndex = 0;
            this.pic.TabStop = false;
            this.pic.Resize += new System.EventHandler(this.FDrawMol_Resize);
            this.pic.Paint += new System.Windows.Forms.PaintEventHandler(this.pic_Paint);
            this.pic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
            this.pic.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            this.pic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
            this.pic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
            // 
            // bnOK
            // 
            this.bnOK.Location = new System.Drawing.Point(240, 384);
            this.bnOK.Name = "bnOK";
            this.bnOK.TabIndex = 1;
            this.bnOK.Text = "OK";
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(328, 384);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.TabIndex = 2;
            this.bnCancel.Text = "Cancel";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(504, 384);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.TabIndex = 3;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // checkSub
            // 
            this.checkSub.Location = new System.Drawing.Point(8, 384);
            this.checkSub.Name = "checkSub";
            this.checkSub.TabIndex = 4;
            this.checkSub.Text = "Match Fragment";
            this.checkSub.Visible = false;
            // 
            // bnErase
            // 
            this.bnErase.Location = new System.Drawing.Point(416, 384);
            this.bnErase.Name = "bnErase";
            this.bnErase.TabIndex = 5;
            this.bnErase.Text = "Erase";
            this.bnErase.Click += new System.EventHandler(this.bnErase_Click);
            // 
            // toolBarMain
            // 
            this.toolBarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarC5,
            this.toolBarC6,
            this.toolBarB});
            this.toolBarMain.DropDownArrows = true;
            this.toolBarMain.Location = new System.Drawing.Point(0, 0);
            this.toolBarMain.Name = "toolBarMain";
            this.toolBarMain.ShowToolTips = true;
            this.toolBarMain.Size = new System.Drawing.Size(584, 42);
            this.toolBarMain.TabIndex = 6;
            this.toolBarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarMain_ButtonClick);
            // 
            // toolBarC5
            // 
            this.toolBarC5.Text = "5";
            // 
            // toolBarC6
            // 
            this.toolBarC6.Text = "6";
            // 
            // toolBarB
            // 
            this.toolBarB.Text = "B";
            // 
            // FDrawMol
            // 
            this.AcceptButton = this.bnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(584, 413);
            this.Controls.Add(this.toolBarMain);
            this.Controls.Add(this.bnErase);
            this.Controls.Add(this.checkSub);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.pic);
            this.MinimumSize = new System.Drawing.Size(176, 64);
            this.Name = "FDrawMol";
            this.ShowInTaskbar = false;
            this.Text = "Molecular Structure";
            this.Resize += new System.EventHandler(this.FDrawMol_Resize);
            this.Load += new System.EventHandler(this.FDrawMol_Load);
            this.ResumeLayout(false);

        }
		#endregion

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "cmpnts.chm", HelpNavigator.Topic, "html\\Draw_Structure.htm");
        }

        private void FDrawMol_Load(object sender, System.EventArgs e)
        {            
            int nv;        
            // nh is how much wider the picture box is than the client area, and the form widens by
            // that amount. With pic 584 wide and the client 584 wide, nh is 0.
            int nh = this.pic.Width - this.ClientSize.Width;
            this.Width = this.Width + nh;
            // Leaves room for one button row plus 16 px. With pic 376, a 23-px button and client
            // height 413, nv = 23 + 376 - 413 + 16 = 2.
            nv = ( this.bnOK.Height + this.pic.Height ) - this.ClientSize.Height + 16;
            this.Height = this.Height + nv;
            // Places the Help, OK and Cancel buttons 8 px below the bottom of the picture box.
            cmdHelp.Top = this.pic.Height + this.pic.Top + 8;
            bnOK.Top = this.pic.Height + this.pic.Top + 8;
            bnCancel.Top = this.pic.Height + this.pic.Top + 8;
        }

        /// <summary>
        /// This handler is also hooked to pic.Resize, so resizing pic here fires it again. The
        /// second pass reads only ClientSize and the button sizes, so it sets the same values.
        /// </summary>
        private void FDrawMol_Resize(object sender, System.EventArgs e)
        {
            pic.Width = ClientSize.Width;
            // The picture box fills all space above a bottom strip as tall as one button plus 16
            // px.
            pic.Height = ClientSize.Height - bnOK.Height - 16;
            bnOK.Top = ClientSize.Height - 8 - bnOK.Height;
            bnCancel.Top = ClientSize.Height - 8 - bnCancel.Height;
            bnErase.Top = ClientSize.Height - 8 - bnCancel.Height;
            cmdHelp.Top = ClientSize.Height - 8 - cmdHelp.Height;
            checkSub.Top = ClientSize.Height - 8 - cmdHelp.Height;
            // Buttons are placed right to left from Help with 8-px gaps. With client width 584 and
            // 75-px buttons, Help is at 501, Erase at 418, Cancel at 335 and OK at 252.
            cmdHelp.Left = ClientSize.Width - 8 - cmdHelp.Width;
            bnErase.Left = cmdHelp.Left - 8 - bnErase.Width;
            bnCancel.Left = bnErase.Left - 8 - bnCancel.Width;
            bnOK.Left = bnCancel.Left - 8 - bnOK.Width;
        }

        private void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Only the clicked button toggles and the others are released, so at most one of 5, 6,
            // B is pushed.
            for (int i = 0; i < toolBarMain.Buttons.Count; i++)
            {
                // Buttons are compared by reference, so only the entry that was clicked is
                // toggled.
                if (toolBarMain.Buttons[i] != e.Button)
                {
                    // Make sure other buttons are popped up.
                    toolBarMain.Buttons[i].Pushed = false;
                }
                else
                {
                    // Toggle the Pushed property.
                    e.Button.Pushed = !e.Button.Pushed;
                }
            }
        }
    }
}
