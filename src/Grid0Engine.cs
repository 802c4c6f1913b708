using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Game rules over one grid: placing pieces, clearing full lines, scoring, and deciding when the
/// level is won.
/// </summary>
public class Grid0Engine
{
	public Grid grid = new Grid();
	private int _score;
	public int score
	{
		get
		{
			return _score;
		}
		protected set
		{
			_score = value;
			// Score wraps rather than growing without bound: 10000005 becomes 6, so it stays
			// within seven digits.
			if (_score > 9999999)
				_score -= 9999999;
		}
	}
	public int lines;
	public int level;


	/* sự kiện thêm brick vào grid */
	public event EventHandler<EventArgsFillCells> OnFillCells;

	/* sự kiện clear brick ở grid */
	public event EventHandler<EventArgsClearBricks> OnClearBricks;

	/* hàm khởi tạo */
	public void Init(int level)
	{
		this.level = level;
		score = 0;
		lines = 0;
		grid.Init(level);
	}

	/* tính toán xem đã dành chiến thắng hay chưa */
	public bool isFinished
	{
		get
		{
			return !grid.hasSpecialSlots;
		}
	}

	/* cố gắng thêm piece vào cell (x,y), trả về true nếu thêm thành công */
	public bool tryAddPiece(Brick[] bricks, short x, short y)
	{
		if (grid.pieceFitIn(bricks, x, y))
		{
			grid.addPiece(bricks, x, y);
			if (OnFillCells != null)
				OnFillCells(this, new EventArgsFillCells() { bricks = bricks, x = x, y = y });

			score += bricks.Length;
			return true;
		}

		return false;
	}

	/* tính toán xem cần clear trên grid hay không */
	public void tryClearCells()
	{
		int[] fullRows = grid.findFullRows();
		int[] fullCols = grid.findFullCols();
		// Rows and columns are counted before either is cleared, so a cell on both a full row and
		// a full column still counts for two lines. Two rows and one column give 30 points.
		int totalLinesCleared = fullRows.Length + fullCols.Length;

		//Award score for the cleared lines
		if (totalLinesCleared > 0)
		{
			score += 10 * totalLinesCleared;
			lines += totalLinesCleared;
		}

		//And cleared the cells at those lines
		List<Grid.ClearResult> clearResults = new List<Grid.ClearResult>();
		// Rows clear before columns; a crossing cell may therefore appear only in the row results.
		if (fullRows.Length > 0)
			clearResults.AddRange(grid.clearRows(fullRows));

		if (fullCols.Length > 0)
			clearResults.AddRange(grid.clearCols(fullCols));

		//Fire event that bricks are cleared
		if (clearResults.Count > 0 && OnClearBricks != null)
			OnClearBricks(this, new EventArgsClearBricks() { clearResults = clearResults.ToArray() });
	}

	/* có thể thêm piece vào cell không? */
	public bool pieceFitIn(Brick[] bricks, int x, int y)
	{
		return grid.pieceFitIn(bricks, x, y);
	}

	/* có thể thêm piece vào bất cứ đâu trên grid không? */
	public bool pieceFitIn(Brick[] bricks)
	{
		return grid.pieceFitIn(bricks);
	}

	/* lấy một cell ngẫu nhiên ở grid */
	public byte getRandomSpecialSlot()
	{
		byte[] specialSlots = grid.specialSlots;
		if (specialSlots.Length > 0)
			return specialSlots[UnityEngine.Random.Range(0, specialSlots.Length)];

		return 0;
	}
}
