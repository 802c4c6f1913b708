/// <summary>
/// One cell of a piece: its colour, its offset in the piece, and the creature (1-4) it carries,
/// or 0.
/// </summary>
public class Brick
{
	public int color;
	public int offsetX;
	public int offsetY;
	public byte special;

	public Brick(int color, int offsetX, int offsetY, byte special)
	{
		this.color = color;
		this.offsetX = offsetX;
		this.offsetY = offsetY;
		this.special = special;
	}

	public Brick clone()
	{
		return new Brick(color, offsetX, offsetY, special);
	}
}
