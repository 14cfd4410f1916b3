/*
 * A small fixed dialog that asks for an atom symbol and a valence. The caller reads ExitCode,
 * txtSymbol and cboValence after the dialog closes. OK sets ExitCode to true, while Cancel closes
 * through its DialogResult and leaves it false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

public class FAtomType : System.Windows.Forms.Form
{
	public bool ExitCode;
	private System.Windows.Forms.Label label1;
	public System.Windows.Forms.TextBox txtSymbol;
	private System.Windows.Forms.Label label2;
	public System.Windows.Forms.ComboBox cboValence;
	private System.Windows.Forms.Button bnOK;
	private System.Windows.Forms.Button bnCancel;
	private System.ComponentModel.Container components = null;

	public FAtomType()
	{
		//
		// Required for Windows Form Designer support
		//
		bool constructed = false;
		try {
			InitializeComponent();

			ExitCode = false;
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
			try {
				OnDestroy();
				return;
			}
			finally {
				// Runs even if OnDestroy throws; the return above stops base.Dispose(false) from
				// running as well.
				base.Dispose( true );				
			}			
		} 
		base.Dispose( false );		
	}
	
	private void OnDestroy()
	{
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
			this.label1 = new System.Windows.Forms.Label();
			this.txtSymbol = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboValence = new System.Windows.Forms.ComboBox();
			this.bnOK = new System.Windows.Forms.Button();
			this.bnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Symbol";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtSymbol
			// 
			this.txtSymbol.Location = new System.Drawing.Point(72, 16);
			this.txtSymbol.Name = "txtSymbol";
			this.txtSymbol.Size = new System.Drawing.Size(96, 20);
			this.txtSymbol.TabIndex = 1;
			this.txtSymbol.Text = "";
			this.txtSymbol.TextChanged += new System.EventHandler(this.txtSymbol_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Valence";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cboValence
			// 
			this.cboValence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboValence.Location = new System.Drawing.Point(72, 48);
			this.cboValence.Name = "cboValence";
			this.cboValence.Size = new System.Drawing.Size(96, 21);
			this.cboValence.TabIndex = 3;
			// 
			// bnOK
			// 
			this.bnOK.Location = new System.Drawing.Point(8, 88);
			this.bnOK.Name = "bnOK";
			this.bnOK.TabIndex = 4;
			this.bnOK.Text = "OK";
			this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
			// 
			// bnCancel
			// 
			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnCancel.Location = new System.Drawing.Point(96, 88);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.TabIndex = 5;
			this.bnCancel.Text = "Cancel";
			// 
			// FAtomType
			// 
			this.AcceptButton = this.bnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(176, 117);
			this.Controls.Add(this.bnCancel);
			this.Controls.Add(this.bnOK);
			this.Controls.Add(this.cboValence);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtSymbol);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FAtomType";
			this.Text = "Select Atom";
			this.ResumeLayout(false);

		}
	#endregion

	private void bnOK_Click(object sender, System.EventArgs e)
	{
		ExitCode = true;
		Close();
	}

	private void txtSymbol_TextChanged(object sender, System.EventArgs e)
	{		
		if (txtSymbol.Text.Length != 0) 
		{
			// Replace changes every copy of the first character, not only position 0, so typing
			// "nan" yields "NaN".
			txtSymbol.Text = txtSymbol.Text.Replace(txtSymbol.Text[0], Char.ToUpper(txtSymbol.Text[0]));
			// Assigning Text resets the caret, so this moves it back to the end for continued
			// typing.
			txtSymbol.SelectionStart = txtSymbol.Text.Length;
		}
	}
}
