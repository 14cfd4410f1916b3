using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TDE
{
	/// <summary>
	/// The handlers that InitializeComponent wires. The atoms and bonds drawn in pic are kept in
	/// Module1's lists; the form holds only pointers into them.
	/// </summary>
	public unsafe partial class FDrawMol
	{
		/// <summary>
		/// The length in pixels of a ring's bonds.
		/// </summary>
		private const int BondLength = 40;

		private void pic_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			anchorA = SelectedAtom = Module1.FindAtom(e.X, e.Y);
			SelectedBond = anchorA == null ? Module1.FindBond(e.X, e.Y) : null;
			Anchor = DrawTo = OldPoint = anchorA != null ? Module1.AtomPos(anchorA) : e.Location;
			Starting = true;
		}

		private void pic_MouseMove(object sender, MouseEventArgs e)
		{
			CurrentAtom = Module1.FindAtom(e.X, e.Y);
			CurrentBond = CurrentAtom == null ? Module1.FindBond(e.X, e.Y) : null;
			if (Starting)
			{
				OldPoint = DrawTo;
				DrawTo = e.Location;
			}
			pic.Invalidate();
		}

		/// <summary>
		/// Ends a click or a drag: a ring while a ring tool is pushed, else a bond for a drag, a
		/// higher order for a click on a bond, or a lone carbon for a click on empty space.
		/// </summary>
		private void pic_MouseUp(object sender, MouseEventArgs e)
		{
			if (!Starting)
				return;
			Starting = false;
			Atype* end = Module1.FindAtom(e.X, e.Y);
			bool drag = end != null ? end != anchorA
				: (e.X - Anchor.X) * (e.X - Anchor.X) + (e.Y - Anchor.Y) * (e.Y - Anchor.Y) > Module1.Near * Module1.Near;
			if (toolBarC5.Pushed || toolBarC6.Pushed || toolBarB.Pushed)
				PlaceRing(toolBarC5.Pushed ? 5 : 6, toolBarB.Pushed);
			else if (drag)
				Module1.NewBond(anchorA != null ? anchorA : Module1.NewAtom(Anchor.X, Anchor.Y),
					end != null ? end : Module1.NewAtom(e.X, e.Y), 1);
			else if (SelectedBond != null)
				Module1.SetBondOrder(SelectedBond, Module1.BondOrder(SelectedBond) % 3 + 1);
			else if (anchorA == null)
				Module1.NewAtom(Anchor.X, Anchor.Y);
			pic.Invalidate();
		}

		/// <summary>
		/// A regular ring of n atoms, centred on Anchor on empty space; on anchorA it has that atom as
		/// a corner and grows away from the atom's bonds (upward from a lone atom). Corners on
		/// existing atoms use them; a benzene ring alternates double and single bonds from its first
		/// atom.
		/// </summary>
		private void PlaceRing(int n, bool benzene)
		{
			double r = BondLength / (2 * Math.Sin(Math.PI / n));
			double ux = 0, uy = 0;
			for (Btype* bond = Module1.FirstBond(); bond != null; bond = Module1.NextBond(bond))
			{
				Atype* other = Module1.OtherAtom(bond, anchorA);
				if (other != null)
				{
					ux += Anchor.X - Module1.AtomPos(other).X;
					uy += Anchor.Y - Module1.AtomPos(other).Y;
				}
			}
			if (anchorA != null && ux == 0 && uy == 0)
				uy = -1;
			double length = Math.Sqrt(ux * ux + uy * uy), cx = Anchor.X, cy = Anchor.Y, start = Math.PI / 2;
			if (length != 0)
			{
				cx += r * ux / length;
				cy += r * uy / length;
				start = Math.Atan2(-uy, -ux);
			}
			Atype* first = null, previous = null;
			for (int i = 0; i <= n; i++)
			{
				Atype* atom = first;
				if (i < n)
				{
					double angle = start + 2 * Math.PI * i / n;
					int x = (int)Math.Round(cx + r * Math.Cos(angle)), y = (int)Math.Round(cy + r * Math.Sin(angle));
					atom = Module1.FindAtom(x, y);
					if (atom == null)
						atom = Module1.NewAtom(x, y);
				}
				if (i == 0)
					first = atom;
				else
					Module1.NewBond(previous, atom, benzene && i % 2 == 1 ? 2 : 1);
				previous = atom;
			}
		}

		private void pic_DoubleClick(object sender, EventArgs e)
		{
			Starting = false;
			if (SelectedAtom == null)
				return;
			FAtomType dialog = new FAtomType();
			dialog.txtSymbol.Text = Module1.AtomSymbol(SelectedAtom);
			for (int valence = 1; valence <= 8; valence++)
				dialog.cboValence.Items.Add(valence);
			dialog.cboValence.SelectedIndex = Module1.AtomValence(SelectedAtom) - 1;
			dialog.ShowDialog(this);
			if (dialog.ExitCode)
				Module1.SetAtom(SelectedAtom, dialog.txtSymbol.Text, dialog.cboValence.SelectedIndex + 1);
			dialog.Dispose();
			pic.Invalidate();
		}

		/// <summary>
		/// Bonds as one, two or three parallel lines, atoms other than carbon, and a lone carbon, as
		/// their symbols, then the highlight and the rubber band.
		/// </summary>
		private void pic_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			for (Btype* bond = Module1.FirstBond(); bond != null; bond = Module1.NextBond(bond))
			{
				Point p = Module1.AtomPos(Module1.BondAtom(bond, 0)), q = Module1.AtomPos(Module1.BondAtom(bond, 1));
				float length = Math.Max(1, (float)Math.Sqrt((q.X - p.X) * (q.X - p.X) + (q.Y - p.Y) * (q.Y - p.Y)));
				float nx = (p.Y - q.Y) / length, ny = (q.X - p.X) / length;
				int order = Module1.BondOrder(bond);
				for (int i = 0; i < order; i++)
				{
					float k = (i - (order - 1) / 2f) * 4;
					g.DrawLine(bond == CurrentBond ? Pens.Red : Pens.Black, p.X + k * nx, p.Y + k * ny, q.X + k * nx, q.Y + k * ny);
				}
			}
			for (Atype* atom = Module1.FirstAtom(); atom != null; atom = Module1.NextAtom(atom))
			{
				Point p = Module1.AtomPos(atom);
				string symbol = Module1.AtomSymbol(atom);
				if (symbol != "C" || Module1.OrderSum(atom) == 0)
				{
					SizeF size = g.MeasureString(symbol, Font);
					RectangleF patch = new RectangleF(p.X - size.Width / 2, p.Y - size.Height / 2, size.Width, size.Height);
					using (Brush back = new SolidBrush(pic.BackColor))
						g.FillRectangle(back, patch);
					g.DrawString(symbol, Font, Brushes.Black, patch);
				}
				if (atom == CurrentAtom)
					g.DrawEllipse(Pens.Red, p.X - Module1.Near, p.Y - Module1.Near, 2 * Module1.Near, 2 * Module1.Near);
			}
			if (Starting)
				g.DrawLine(Pens.Gray, Anchor, DrawTo);
		}

		private void FreeFormula()
		{
			if (!destroy_formula)
				return;
			Marshal.FreeHGlobal((IntPtr)Formula);
			Formula = null;
			destroy_formula = false;
		}

		/// <summary>
		/// Frees the drawing. OnDestroy calls it with null arguments.
		/// </summary>
		private void bnErase_Click(object sender, EventArgs e)
		{
			Module1.FreeAll();
			CurrentAtom = SelectedAtom = anchorA = null;
			CurrentBond = SelectedBond = null;
			Starting = false;
			FreeFormula();
			pic.Invalidate();
		}

		/// <summary>
		/// Puts the drawing's SMILES string in Formula, owned by the form, and closes with ExitCode set.
		/// </summary>
		private void bnOK_Click(object sender, EventArgs e)
		{
			FreeFormula();
			Formula = (sbyte*)Marshal.StringToHGlobalAnsi(Module1.Smiles());
			destroy_formula = true;
			ExitCode = true;
			Close();
		}
	}
}
