using System;

/// <summary>
/// The bricks of a piece that was put on the grid with its lowest-left cell at (x, y).
/// </summary>
public class EventArgsFillCells : EventArgs
{
	public Brick[] bricks;
	public int x;
	public int y;
}
