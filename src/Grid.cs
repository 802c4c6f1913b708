using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The 10x10 board: each cell has its slot (0 plain, 1-4 waiting for that creature) and the brick
/// that fills it. A row is the cells [index, 0..9], a column the cells [0..9, index].
/// </summary>
public class Grid
{
	public class Cell
	{
		public byte slot;
		public Brick brick;

		public bool isSpecialSlot
		{
			get
			{
				return slot > 0;
			}
		}
	}

	public class ClearResult
	{
		public enum ClearType { ROW, COL }

		public ClearType Type;
		public int index;
		public List<int> matchedSpecial = new List<int>();
		public List<int> unmatchedSpecial = new List<int>();
		/* the kind matched at each position j */
		public int[] matchedSpecialIndices = new int[Level.GRIDROW];
	}

	private Cell[,] cells = new Cell[Level.GRIDCOL, Level.GRIDROW];

	public Cell this[int x, int y]
	{
		get
		{
			return cells[x, y];
		}
	}

	/* empties the board and lays out the special slots of the level */
	public void Init(int level)
	{
		Level l = Level.GetLevel(level) ?? Level.GetRandom(level);
		for (int x = 0; x < Level.GRIDCOL; x++)
			for (int y = 0; y < Level.GRIDROW; y++)
				cells[x, y] = new Cell() { slot = l.cells[x, y] };
	}

	public byte[] specialSlots
	{
		get
		{
			return cells.Cast<Cell>().Where(c => c.isSpecialSlot).Select(c => c.slot).ToArray();
		}
	}

	public bool hasSpecialSlots
	{
		get
		{
			return specialSlots.Length > 0;
		}
	}

	public int[] specialCounts
	{
		get
		{
			int[] counts = new int[4];
			foreach (byte s in specialSlots)
				counts[s - 1]++;
			return counts;
		}
	}

	public bool pieceFitIn(Brick[] bricks, int x, int y)
	{
		foreach (Brick b in bricks)
		{
			int cx = x + b.offsetX;
			int cy = y + b.offsetY;
			if (cx < 0 || cy < 0 || cx >= Level.GRIDCOL || cy >= Level.GRIDROW || cells[cx, cy].brick != null)
				return false;
		}
		return true;
	}

	public bool pieceFitIn(Brick[] bricks)
	{
		for (int x = 0; x < Level.GRIDCOL; x++)
			for (int y = 0; y < Level.GRIDROW; y++)
				if (pieceFitIn(bricks, x, y))
					return true;
		return false;
	}

	public void addPiece(Brick[] bricks, int x, int y)
	{
		foreach (Brick b in bricks)
			cells[x + b.offsetX, y + b.offsetY].brick = b;
	}

	private Cell at(ClearResult.ClearType type, int index, int j)
	{
		return type == ClearResult.ClearType.ROW ? cells[index, j] : cells[j, index];
	}

	private int[] findFull(ClearResult.ClearType type)
	{
		return Enumerable.Range(0, 10).Where(i => Enumerable.Range(0, 10).All(j => at(type, i, j).brick != null)).ToArray();
	}

	public int[] findFullRows()
	{
		return findFull(ClearResult.ClearType.ROW);
	}

	public int[] findFullCols()
	{
		return findFull(ClearResult.ClearType.COL);
	}

	/* empties the lines; a creature on its own slot is matched and the slot turns plain */
	private ClearResult[] clear(ClearResult.ClearType type, int[] indices)
	{
		List<ClearResult> results = new List<ClearResult>();
		foreach (int i in indices)
		{
			ClearResult r = new ClearResult() { Type = type, index = i };
			for (int j = 0; j < 10; j++)
			{
				Cell c = at(type, i, j);
				if (c.brick == null)
					continue;
				if (c.isSpecialSlot && c.brick.special == c.slot)
				{
					r.matchedSpecial.Add(j);
					r.matchedSpecialIndices[j] = c.slot;
					c.slot = 0;
				}
				else if (c.isSpecialSlot)
					r.unmatchedSpecial.Add(j);
				c.brick = null;
			}
			results.Add(r);
		}
		return results.ToArray();
	}

	public ClearResult[] clearRows(int[] indices)
	{
		return clear(ClearResult.ClearType.ROW, indices);
	}

	public ClearResult[] clearCols(int[] indices)
	{
		return clear(ClearResult.ClearType.COL, indices);
	}
}
