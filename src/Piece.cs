using UnityEngine;

public class Piece
{
	public Brick[] bricks; 

	/// <summary>
	/// Weighted table of piece type indices: a type listed five times comes up five times as often
	/// as one listed once. Every value must be a valid index into Types; type 18, the 3x3 square,
	/// appears only once.
	/// </summary>
	public static int[] occurences = new int[] {
		 0, 0, 0, 0,
		 1, 1, 1, 1, 1,
		 2, 2, 2, 2, 2,
		 3, 3, 3, 3, 3,
		 4, 4, 4, 4, 4,
		 5, 5, 5, 5, 5,
		 6, 6, 6, 6, 6,
		 7, 7, 7, 7, 7,
		 8, 8, 8, 8, 8,
		 9, 9, 9, 9, 9,
		10,10,10,10,10,
		11,11,11,11,11,
		12,12,12, 
		13,13,13,
		14,14,
		15,15,
		16,16,
		17,17,
		18
	};

	/// <summary>
	/// The first number of each Brick is used here as the block color, and the next two as the x
	/// and y offsets. Each piece's index is the number used in occurences.
	/// </summary>
	private static Piece[] Types = {
		new Piece(new Brick[]{
			new Brick(1,0,0,0)
		}),
		//1x2 dọc (block màu 2)
		new Piece(new Brick[]{
			new Brick(2,0,0,0),
			new Brick(2,0,1,0)
		}),
		//1x2 ngang (block màu 2)
		new Piece(new Brick[]{
			new Brick(2,0,0,0),
			new Brick(2,1,0,0)
		}),
		//2x2 tam giác quay trái (block màu 3)
		new Piece(new Brick[]{
			new Brick(3,0,0,0),
			new Brick(3,0,1,0),
			new Brick(3,1,0,0)
		}),
		//2x2 tam giác quay phải (block màu 3)
		new Piece(new Brick[]{
			new Brick(3,0,0,0),
			new Brick(3,0,1,0),
			new Brick(3,1,1,0)
		}),
		//2x2 tam giác đi lên (block màu 3)
		new Piece(new Brick[]{
			new Brick(3,0,0,0),
			new Brick(3,1,0,0),
			new Brick(3,1,1,0)
		}),
		//2x2 tam giác đi xuống (block màu 3)
		new Piece(new Brick[]{
			new Brick(3,0,1,0),
			new Brick(3,1,0,0),
			new Brick(3,1,1,0)
		}),
		//1x3 dọc (block màu 4)
		new Piece(new Brick[]{
			new Brick(4,0,0,0),
			new Brick(4,0,1,0),
			new Brick(4,0,2,0)
		}),
		//1x3 ngang (block màu 4)
		new Piece(new Brick[]{
			new Brick(4,0,0,0),
			new Brick(4,1,0,0),
			new Brick(4,2,0,0)
		}),
		//2x2 hình vuông (block màu 5)
		new Piece(new Brick[]{
			new Brick(5,0,0,0),
			new Brick(5,1,0,0),
			new Brick(5,1,1,0),
			new Brick(5,0,1,0)
		}),
		//1x4 dọc (block màu 6)
		new Piece(new Brick[]{
			new Brick(6,0,0,0),
			new Brick(6,0,1,0),
			new Brick(6,0,2,0),
			new Brick(6,0,3,0)
		}),
		//1x4 ngang (block màu 6)
		new Piece(new Brick[]{
			new Brick(6,0,0,0),
			new Brick(6,1,0,0),
			new Brick(6,2,0,0),
			new Brick(6,3,0,0)
		}),
		//1x5 dọc (block màu 7)
		new Piece(new Brick[]{
			new Brick(7,0,0,0),
			new Brick(7,0,1,0),
			new Brick(7,0,2,0),
			new Brick(7,0,3,0),
			new Brick(7,0,4,0)
		}),
		//1x5 ngang (block màu 7)
		new Piece(new Brick[]{
			new Brick(7,0,0,0),
			new Brick(7,1,0,0),
			new Brick(7,2,0,0),
			new Brick(7,3,0,0),
			new Brick(7,4,0,0)
		}),
		//3x3 hình chữ L quay trái (block màu 8)
		new Piece(new Brick[]{
			new Brick(8,0,0,0),
			new Brick(8,0,1,0),
			new Brick(8,0,2,0),
			new Brick(8,1,2,0),
			new Brick(8,2,2,0)
		}),
		//3x3 hình chữ L quay phải (block màu 8)
		new Piece(new Brick[]{
			new Brick(8,0,0,0),
			new Brick(8,1,0,0),
			new Brick(8,2,0,0),
			new Brick(8,2,1,0),
			new Brick(8,2,2,0)
		}),
		//3x3 hình chữ J quay trái (block màu 8)
		new Piece(new Brick[]{
			new Brick(8,0,2,0),
			new Brick(8,0,1,0),
			new Brick(8,0,0,0),
			new Brick(8,1,0,0),
			new Brick(8,2,0,0)
		}),
		//3x3 hình chữ J quay phải (block màu 8)
		new Piece(new Brick[]{
			new Brick(8,0,2,0),
			new Brick(8,1,2,0),
			new Brick(8,2,2,0),
			new Brick(8,2,1,0),
			new Brick(8,2,0,0)
		}),
		//3x3 hình vuông (block màu 9)
		new Piece(new Brick[]{
			new Brick(9,0,0,0),
			new Brick(9,0,1,0),
			new Brick(9,0,2,0),
			new Brick(9,1,0,0),
			new Brick(9,1,1,0),
			new Brick(9,1,2,0),
			new Brick(9,2,0,0),
			new Brick(9,2,1,0),
			new Brick(9,2,2,0),
		}),
	};

	/// <summary>
	/// Returns the shared template array itself, so changes to it affect every later piece of this
	/// type.
	/// </summary>
	public static Brick[] GetBricks(int pieceType)
	{
		return Piece.Types[pieceType].bricks;
	}

	public static int getNextRandom()
	{
		return occurences[UnityEngine.Random.Range(0, occurences.Length)];
	}

	/// <summary>
	/// Clones each template brick so a new piece never shares bricks with Types.
	/// </summary>
	public Piece(int pieceType)
	{
		Piece t = Types[pieceType];
		bricks = new Brick[t.brickCount];
		for (short i=0; i < t.brickCount; i++)
		{
			bricks[i] = t.bricks[i].clone();
		}
	}

	public Piece(Brick[] bricks)
	{
		this.bricks = bricks;
	}

	public int brickCount
	{
		get
		{
			return bricks.Length;
		}
	}
	
	/// <summary>
	/// On an empty piece the bounds stay at int.MaxValue and int.MinValue, so w and h are
	/// meaningless.
	/// </summary>
	public int minX {
		get
		{
			int val = int.MaxValue;
			for (int i=0; i < bricks.Length; i++)
			{
				if (bricks[i].offsetX < val)
					val = bricks[i].offsetX;
			}
			return val;
		}
	}
	
	public int maxX {
		get
		{
			int val = int.MinValue;
			for (int i=0; i < bricks.Length; i++)
			{
				if (bricks[i].offsetX > val)
					val = bricks[i].offsetX;
			}
			return val;
		}
	}
	
	/// <summary>
	/// Width in cells from the offset span; the horizontal 1x5 gives 4 - 0 + 1 = 5.
	/// </summary>
	public int w
	{
		get
		{
			return maxX - minX + 1;
		}
	}
	
	public int minY {
		get
		{
			int val = int.MaxValue;
			for (int i=0; i < bricks.Length; i++)
			{
				if (bricks[i].offsetY < val)
					val = bricks[i].offsetY;
			}
			return val;
		}
	}
	
	public int maxY {
		get
		{
			int val = int.MinValue;
			for (int i=0; i < bricks.Length; i++)
			{
				if (bricks[i].offsetY > val)
					val = bricks[i].offsetY;
			}
			return val;
		}
	}
	
	public int h
	{
		get
		{
			return maxY - minY + 1;
		}
	}
}
