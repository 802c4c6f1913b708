/*
 * Builds 10×10 layouts of byte cells, either a fixed level chosen by number or a random layout
 * with a given number of nonzero cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level
{
	public byte[,] cells = new byte[GRIDCOL, GRIDROW];
	public const int GRIDCOL = 10;
	public const int GRIDROW = 10;
	
	public static Level GetLevel(int i)
	{
		Level myLevel = new Level();
		// Only level 1 is defined; any other number returns null.
		switch (i)
		{
			case 1:
				myLevel.cells[5,5] = 2;
				break;

			default:
				myLevel = null;
				break;
		}
		
		return myLevel;
	}

	public static Level GetRandom(int count)
	{
		Level myLevel = new Level();
		List<int> slotPos = new List<int>();

		int c = 0;
		// Draws distinct slot indices from 0 to 99, and a duplicate is redrawn without counting,
		// so count must not exceed 100.
		while (c < count)
		{
			int index = UnityEngine.Random.Range(0,100);
			if (!slotPos.Contains(index))
                slotPos.Add(index);
			else
				continue;
			c++;
        }

		for (int col = myLevel.cells.GetLowerBound(0); col <= myLevel.cells.GetUpperBound(0); col++)
		{
			for (int row = myLevel.cells.GetLowerBound(1); row <= myLevel.cells.GetUpperBound(1); row++)
			{
				// The slot index is row·GRIDCOL + col, so 23 is column 3, row 2. Chosen cells get
				// a random value from 1 to 4, because the int overload of Range excludes its
				// maximum.
				myLevel.cells[col,row] = slotPos.Contains(row * GRIDCOL + col) ? (byte)UnityEngine.Random.Range(1,5) : (byte)0;
			}
		}

		return myLevel;
	}
}
