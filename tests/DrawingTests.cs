/*
 * Drives FDrawMol by invoking its private handlers with the mouse events pic would send, then
 * walks Module1's lists to check what was drawn. The dialog tests show the form modally and run
 * their steps from chained timers, so each step executes inside the form's message loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TDE;
using Xunit;

/// <summary>
/// Draws through FDrawMol's handlers as pic's events call them, and reads the result from Module1.
/// </summary>
public unsafe class DrawingTests
{
	private static void Call(Form form, string handler, EventArgs e)
	{
		// The handlers are private, so they are found by name; the sender is passed as null.
		form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e });
	}

	/// <summary>
	/// Equal start and end points make a click, because pic_MouseUp counts a drag only beyond Near
	/// pixels or onto another atom.
	/// </summary>
	private static void Drag(FDrawMol form, int x0, int y0, int x1, int y1)
	{
		Call(form, "pic_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
		Call(form, "pic_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
		Call(form, "pic_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
	}

	private static void Tool(FDrawMol form, int button)
	{
		Call(form, "toolBarMain_ButtonClick", new ToolBarButtonClickEventArgs(form.Controls.OfType<ToolBar>().Single().Buttons[button]));
	}

	/// <summary>
	/// Shows the form as the start does and runs each step from a timer while it is open. Each step
	/// has a timer of its own, started before the step runs, since Mono does not tick a timer again
	/// while its last tick is still running a dialog that the step opened.
	/// </summary>
	private static void Run(Form form, params Action[] steps)
	{
		Next(new Queue<Action>(steps));
		form.ShowDialog();
	}

	private static void Next(Queue<Action> steps)
	{
		if (steps.Count == 0)
			return;
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += (s, e) =>
		{
			timer.Dispose();
			Action step = steps.Dequeue();
			Next(steps);
			step();
		};
		timer.Start();
	}

	private static List<int> Orders()
	{
		List<int> orders = new List<int>();
		for (Btype* bond = Module1.FirstBond(); bond != null; bond = Module1.NextBond(bond))
			orders.Add(Module1.BondOrder(bond));
		return orders;
	}

	private static int AtomCount()
	{
		int n = 0;
		for (Atype* atom = Module1.FirstAtom(); atom != null; atom = Module1.NextAtom(atom))
			n++;
		return n;
	}

	[Fact]
	public void DragsClicksAndRingsDrawTheStructure()
	{
		using (FDrawMol form = new FDrawMol())
		{
			// The first drag bonds new carbons at 100,100 and 140,100. The second bonds that
			// second atom, as end 0, to a new one at 180,130. The click at 120,100 raises the
			// first bond to order 2, and the ring adds six atoms with bonds alternating 2,1,
			// giving 9 atoms.
			Drag(form, 100, 100, 140, 100);
			Drag(form, 140, 100, 180, 130);
			Drag(form, 120, 100, 120, 100);
			Tool(form, 2);
			Drag(form, 300, 300, 300, 300);
			Assert.Equal(9, AtomCount());
			Assert.Equal(new[] { 2, 1, 2, 1, 2, 1, 2, 1 }, Orders());
			Assert.True(Module1.BondAtom(Module1.NextBond(Module1.FirstBond()), 0) == Module1.FindAtom(140, 100));
		}
		Assert.True(Module1.FirstAtom() == null);
	}

	[Fact]
	public void DragAndClickRules()
	{
		using (FDrawMol form = new FDrawMol())
		{
			Drag(form, 100, 100, 140, 100);
			// This drag starts within Near of the atom at 100,100 and ends near the one at
			// 140,100; they are already bonded, so NewBond adds nothing.
			Drag(form, 102, 101, 141, 99);
			// The end is 3,2 from the start atom (13 ≤ 36), so FindAtom returns that same atom and
			// this counts as a click on it.
			Drag(form, 100, 100, 103, 102);
			Drag(form, 139, 100, 139, 100);
			Assert.Equal(new[] { 1 }, Orders());
			Assert.Equal(2, AtomCount());
			// Orders cycle 1, 2, 3, 1 through order % 3 + 1.
			Drag(form, 120, 100, 120, 100);
			Drag(form, 120, 100, 120, 100);
			Drag(form, 120, 100, 120, 100);
			Assert.Equal(new[] { 1 }, Orders());
			Drag(form, 200, 200, 200, 200);
			Assert.Equal(3, AtomCount());
			Tool(form, 1);
			Tool(form, 0);
			// Four new atoms and five new bonds mean a five-membered ring with the atom at 140,100
			// as a corner. The ring grows away from that atom's bond, so no corner lands on an
			// existing atom.
			Drag(form, 140, 100, 140, 100);
			Assert.Equal(7, AtomCount());
			Assert.Equal(6, Orders().Count);
		}
	}

	[Fact]
	public void DoubleClickChangesTheAtomOnOkOnly()
	{
		FDrawMol form = new FDrawMol();
		Action doubleClick = () =>
		{
			Call(form, "pic_MouseDown", new MouseEventArgs(MouseButtons.Left, 2, 100, 100, 0));
			Call(form, "pic_DoubleClick", EventArgs.Empty);
		};
		Func<FAtomType> dialog = () => Application.OpenForms.OfType<FAtomType>().Single();
		Run(form,
			() => Drag(form, 100, 100, 100, 100),
			doubleClick,
			() => { dialog().txtSymbol.Text = "n"; dialog().cboValence.SelectedIndex = 2; dialog().AcceptButton.PerformClick(); },
			doubleClick,
			() => { dialog().txtSymbol.Text = "S"; dialog().cboValence.SelectedIndex = 1; dialog().CancelButton.PerformClick(); },
			doubleClick,
			() => { dialog().txtSymbol.Text = ""; dialog().cboValence.SelectedIndex = 0; dialog().AcceptButton.PerformClick(); },
			() => form.Close());
		// The expected N comes from the first accepted entry, and the cancelled entry changes
		// nothing. The last OK keeps the symbol, since SetAtom ignores an empty one, but sets
		// valence 1 from index 0.
		Atype* atom = Module1.FirstAtom();
		Assert.Equal("N", Module1.AtomSymbol(atom));
		Assert.Equal(1, Module1.AtomValence(atom));
		form.Dispose();
	}

	[Fact]
	public void OkPutsTheStructureInFormulaAndCancelDoesNot()
	{
		FDrawMol form = new FDrawMol();
		Run(form,
			() => Drag(form, 100, 100, 140, 100),
			() => Drag(form, 140, 100, 180, 130),
			() => Drag(form, 160, 115, 160, 115),
			() => Call(form, "bnOK_Click", EventArgs.Empty));
		Assert.True(form.ExitCode);
		Assert.True(form.destroy_formula);
		// The click at 160,115 doubles the second bond, so Smiles writes the earliest atom, then
		// its single-bonded neighbour, then = and the last atom.
		Assert.Equal("CC=C", new string(form.Formula));
		form.Dispose();
		Assert.True(form.Formula == null);

		form = new FDrawMol();
		Run(form, () => Drag(form, 100, 100, 140, 100), () => form.CancelButton.PerformClick());
		Assert.False(form.ExitCode);
		form.Dispose();
	}
}
