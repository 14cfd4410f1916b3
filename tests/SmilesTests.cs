/*
 * Builds a drawing straight through Module1's list calls from a compact spec and compares
 * Module1.Smiles with the expected string.
 */
using System;
using System.Collections.Generic;
using Xunit;

public unsafe class SmilesTests
{
	/// <summary>
	/// atoms: a symbol and its valence each, in drawing order; bonds: "from-to:order", in drawing
	/// order.
	/// </summary>
	[Theory]
	[InlineData("", "", "")]
	[InlineData("C4 C4 N3 O2", "1-3:1 0-1:1 1-2:1", "CC(O)N")]
	[InlineData("C4 C4 C4 C4 C4", "0-1:1 1-2:1 2-3:1 3-4:1 4-0:2", "C=1CCCC1")]
	[InlineData("C4 C4 C4 C4 C4 C4 C4", "0-1:1 1-2:1 2-0:1 2-3:1 3-4:1 4-5:1 5-3:1 5-6:1", "C1CC1C1CC1C")]
	[InlineData("Si4 C4 N2", "0-1:1 1-2:3", "[SiH3]C#[N]")]
	[InlineData("C4 O1 C4", "0-2:1", "CC.[OH]")]
	public void SmilesFollowsTheDrawing(string atoms, string bonds, string smiles)
	{
		// The lists are process-wide, so earlier drawings are cleared first, and again at the end.
		Module1.FreeAll();
		List<IntPtr> made = new List<IntPtr>();
		foreach (string atom in atoms.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			Atype* a = Module1.NewAtom(made.Count * 50, 0);
			// The last character is the valence digit and the rest is the symbol, so Cl1 gives Cl
			// with valence 1.
			Module1.SetAtom(a, atom.Substring(0, atom.Length - 1), atom[atom.Length - 1] - '0');
			made.Add((IntPtr)a);
		}
		foreach (string bond in bonds.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] part = bond.Split('-', ':');
			Module1.NewBond((Atype*)made[int.Parse(part[0])], (Atype*)made[int.Parse(part[1])], int.Parse(part[2]));
		}
		Assert.Equal(smiles, Module1.Smiles());
		Module1.FreeAll();
	}
}
