using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using ATL;

/// <summary>
/// The module's native side: shared handles, and the lists of the drawn atoms (Atype) and bonds
/// (Btype) in native memory, in the order they were drawn. The lists are freed when the domain
/// unloads or the process exits, as a C++ module's globals are.
/// </summary>
internal static unsafe class Module1
{
	/// <summary>
	/// A point this many pixels from an atom or a bond is on it.
	/// </summary>
	public const int Near = 6;

	// The layouts behind the 32-byte Atype and Btype blocks.
	private struct AtomRec
	{
		public int x, y, valence;
		public fixed sbyte symbol[12];
		public AtomRec* next;
	}

	private struct BondRec
	{
		public AtomRec* a, b;
		public int order;
		public BondRec* next;
	}

	private static AtomRec* atoms;
	private static BondRec* bonds;

	static Module1()
	{
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler((sender, e) => FreeAll());
	}

	/// <summary>
	/// A handle points at a native block whose first 8 bytes count the handles that share it. Target
	/// takes source's block and releases the one it held.
	/// </summary>
	internal static void AssignHandle(NativeHandle* target, NativeHandle* source)
	{
		long* block = *(long**)source;
		if (block == *(long**)target)
			return;
		if (block != null)
			(*block)++;
		ReleaseHandle(target);
		*(long**)target = block;
	}

	/// <summary>
	/// Drops the handle's count on its block, frees the block when no handle is left and zeroes the
	/// handle.
	/// </summary>
	internal static void ReleaseHandle(NativeHandle* handle)
	{
		long* block = *(long**)handle;
		if (block == null)
			return;
		if (--(*block) == 0)
			Marshal.FreeHGlobal((IntPtr)block);
		*(long**)handle = null;
	}

	/// <summary>
	/// Adds a carbon (valence 4) at x, y.
	/// </summary>
	public static Atype* NewAtom(int x, int y)
	{
		AtomRec* a = (AtomRec*)Marshal.AllocHGlobal(sizeof(Atype));
		a->x = x;
		a->y = y;
		a->next = null;
		SetAtom((Atype*)a, "C", 4);
		AtomRec* last = atoms;
		while (last != null && last->next != null)
			last = last->next;
		if (last == null)
			atoms = a;
		else
			last->next = a;
		return (Atype*)a;
	}

	/// <summary>
	/// An empty symbol leaves the symbol as it is; a longer one than the block holds is cut.
	/// </summary>
	public static void SetAtom(Atype* atom, string symbol, int valence)
	{
		AtomRec* a = (AtomRec*)atom;
		a->valence = valence;
		if (symbol.Length == 0)
			return;
		byte[] text = Encoding.ASCII.GetBytes(symbol);
		int n = Math.Min(text.Length, 11);
		for (int i = 0; i < n; i++)
			a->symbol[i] = (sbyte)text[i];
		a->symbol[n] = 0;
	}

	public static Atype* FirstAtom() { return (Atype*)atoms; }
	public static Atype* NextAtom(Atype* atom) { return (Atype*)((AtomRec*)atom)->next; }
	public static Point AtomPos(Atype* atom) { return new Point(((AtomRec*)atom)->x, ((AtomRec*)atom)->y); }
	public static string AtomSymbol(Atype* atom) { return new string(((AtomRec*)atom)->symbol); }
	public static int AtomValence(Atype* atom) { return ((AtomRec*)atom)->valence; }

	/// <summary>
	/// The atom that x, y is on, or null.
	/// </summary>
	public static Atype* FindAtom(int x, int y)
	{
		for (AtomRec* a = atoms; a != null; a = a->next)
			if ((a->x - x) * (a->x - x) + (a->y - y) * (a->y - y) <= Near * Near)
				return (Atype*)a;
		return null;
	}

	/// <summary>
	/// Adds a bond from a to b; null, and nothing added, when a bond joins them already.
	/// </summary>
	public static Btype* NewBond(Atype* a, Atype* b, int order)
	{
		BondRec* last = null;
		for (BondRec* old = bonds; old != null; last = old, old = old->next)
			if (old->a == (AtomRec*)a && old->b == (AtomRec*)b || old->a == (AtomRec*)b && old->b == (AtomRec*)a)
				return null;
		BondRec* bond = (BondRec*)Marshal.AllocHGlobal(sizeof(Btype));
		bond->a = (AtomRec*)a;
		bond->b = (AtomRec*)b;
		bond->order = order;
		bond->next = null;
		if (last == null)
			bonds = bond;
		else
			last->next = bond;
		return (Btype*)bond;
	}

	public static Btype* FirstBond() { return (Btype*)bonds; }
	public static Btype* NextBond(Btype* bond) { return (Btype*)((BondRec*)bond)->next; }
	public static Atype* BondAtom(Btype* bond, int end) { return (Atype*)(end == 0 ? ((BondRec*)bond)->a : ((BondRec*)bond)->b); }
	public static int BondOrder(Btype* bond) { return ((BondRec*)bond)->order; }
	public static void SetBondOrder(Btype* bond, int order) { ((BondRec*)bond)->order = order; }

	/// <summary>
	/// The atom that the bond joins to atom, or null when the bond does not touch it.
	/// </summary>
	public static Atype* OtherAtom(Btype* bond, Atype* atom)
	{
		BondRec* b = (BondRec*)bond;
		return (Atype*)(b->a == (AtomRec*)atom ? b->b : b->b == (AtomRec*)atom ? b->a : null);
	}

	/// <summary>
	/// The bond that x, y is on, or null.
	/// </summary>
	public static Btype* FindBond(int x, int y)
	{
		for (BondRec* b = bonds; b != null; b = b->next)
		{
			double dx = b->b->x - b->a->x, dy = b->b->y - b->a->y, len2 = dx * dx + dy * dy;
			double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - b->a->x) * dx + (y - b->a->y) * dy) / len2));
			double ex = b->a->x + t * dx - x, ey = b->a->y + t * dy - y;
			if (ex * ex + ey * ey <= Near * Near)
				return (Btype*)b;
		}
		return null;
	}

	/// <summary>
	/// The orders of the atom's bonds added up.
	/// </summary>
	public static int OrderSum(Atype* atom)
	{
		int sum = 0;
		for (BondRec* b = bonds; b != null; b = b->next)
			if (b->a == (AtomRec*)atom || b->b == (AtomRec*)atom)
				sum += b->order;
		return sum;
	}

	public static void FreeAll()
	{
		while (atoms != null)
		{
			AtomRec* a = atoms;
			atoms = a->next;
			Marshal.FreeHGlobal((IntPtr)a);
		}
		while (bonds != null)
		{
			BondRec* b = bonds;
			bonds = b->next;
			Marshal.FreeHGlobal((IntPtr)b);
		}
	}

	private static readonly string[] organic = { "B3", "C4", "N3", "O2", "P3", "S2", "F1", "Cl1", "Br1", "I1" };
	private static readonly string[] bondSymbol = { "", "", "=", "#" };

	/// <summary>
	/// The drawing as SMILES: each connected fragment depth-first from its earliest atom, neighbours
	/// in the order their bonds were drawn, fragments joined by '.'.
	/// </summary>
	public static string Smiles()
	{
		List<IntPtr> bondList = new List<IntPtr>();
		for (BondRec* b = bonds; b != null; b = b->next)
			bondList.Add((IntPtr)b);
		// Per bond: 0 not reached yet, 1 a branch of the depth-first tree, 2 a ring closure.
		int[] kind = new int[bondList.Count], digit = new int[bondList.Count];
		HashSet<IntPtr> reached = new HashSet<IntPtr>(), written = new HashSet<IntPtr>();
		bool[] inUse = new bool[10];
		StringBuilder text = new StringBuilder();

		AtomRec* Other(int j, AtomRec* a) { return (AtomRec*)OtherAtom((Btype*)bondList[j], (Atype*)a); }

		void Classify(AtomRec* a)
		{
			reached.Add((IntPtr)a);
			for (int j = 0; j < kind.Length; j++)
			{
				AtomRec* other = Other(j, a);
				if (kind[j] != 0 || other == null)
					continue;
				kind[j] = reached.Contains((IntPtr)other) ? 2 : 1;
				if (kind[j] == 1)
					Classify(other);
			}
		}

		void Write(AtomRec* a)
		{
			written.Add((IntPtr)a);
			string symbol = AtomSymbol((Atype*)a);
			int hydrogens = Math.Max(0, a->valence - OrderSum((Atype*)a));
			text.Append(Array.IndexOf(organic, symbol + a->valence) >= 0 ? symbol
				: "[" + symbol + (hydrogens > 1 ? "H" + hydrogens : hydrogens == 1 ? "H" : "") + "]");
			List<int> branches = new List<int>();
			for (int j = 0; j < kind.Length; j++)
			{
				AtomRec* other = Other(j, a);
				if (other == null)
					continue;
				if (kind[j] == 1 && !written.Contains((IntPtr)other))
					branches.Add(j);
				else if (kind[j] == 2 && digit[j] != 0)
				{
					text.Append(digit[j]);
					inUse[digit[j]] = false;
				}
				else if (kind[j] == 2)
				{
					digit[j] = Array.IndexOf(inUse, false, 1);
					inUse[digit[j]] = true;
					text.Append(bondSymbol[((BondRec*)bondList[j])->order]).Append(digit[j]);
				}
			}
			for (int k = 0; k < branches.Count; k++)
			{
				bool open = k < branches.Count - 1;
				text.Append(open ? "(" : "").Append(bondSymbol[((BondRec*)bondList[branches[k]])->order]);
				Write(Other(branches[k], a));
				text.Append(open ? ")" : "");
			}
		}

		for (AtomRec* a = atoms; a != null; a = a->next)
		{
			if (reached.Contains((IntPtr)a))
				continue;
			Classify(a);
			if (text.Length != 0)
				text.Append('.');
			Write(a);
		}
		return text.ToString();
	}
}
