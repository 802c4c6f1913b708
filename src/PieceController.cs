/*
 * Builds a draggable piece out of brick visuals and lets the player drag it over a field. setPiece
 * destroys the previous bricks and creates new ones centred on the piece, optionally marking one
 * random brick as special. Mouse down reparents the piece to the field at unit scale, dragging
 * follows the pointer and raises OnPieceMove, and mouse up raises OnPieceDrop. A listener that
 * sets abort sends the piece back through reset. The input handlers return early while the
 * component is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class PieceController : MonoBehaviour {

	public BrickController brickTemplate;
	public GameObject field;
	
	public int index;

	public List<GameObject> brickObjects = new List<GameObject>();
		
	public Piece piece;

	Vector3 dragStart;
	Vector3 idlePos;
	Vector3 startScale;

	Vector3 offset;

	public event System.EventHandler<EventArgsPieceMove> OnPieceMove;
	public event System.EventHandler<EventArgsPieceDrop> OnPieceDrop;

	/// <summary>
	/// Adds an offset of minus half the width and height. For example, a 3 by 2 piece at (5,5)
	/// reports (3.5,4).
	/// </summary>
	public Vector3 Position { 
		get {
			return transform.localPosition + offset;
		} 
	}

	public class EventArgsPieceMove : System.EventArgs {
		public PieceController piece;
	}

	public class EventArgsPieceDrop : System.EventArgs {
		public PieceController piece;
		public bool abort;
	}

	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
		GetComponent<LTA_Shake>().ActivateNow();
	}

	// Update is called once per frame
	void Update () {}

	public virtual Vector3 setPiece(Grid0Engine ge, int pieceType, int index, byte special, Vector3 idlePos){
	
		this.index = index;
		this.idlePos = idlePos;

		// clear
		foreach (GameObject o in brickObjects){
			Destroy(o);
		}
		brickObjects.Clear();

		piece = new Piece(pieceType);
		offset = new Vector3(-(float)piece.w / 2, -(float)piece.h / 2, 0);
		// When special is nonzero, one random index in [0, brickCount) receives it; otherwise -1
		// matches no brick.
		int bs = special > 0 ? Random.Range(0, piece.brickCount) : -1;

		for (int i = 0; i < piece.brickCount; i++){

			Brick brick = piece.bricks[i];
			brick.special = (i == bs ? special : (byte)0);
			// Centres the cells around the piece origin. In a width-3 piece, offsetX 0 lands at 0
			// - 1.5 + 0.5 = -1.
			Vector3 pos3 = new Vector3(brick.offsetX - piece.w/2f + 0.5f, brick.offsetY - piece.h/2f + 0.5f, 0);

			BrickController bVis = Object.Instantiate<BrickController>(brickTemplate);
			bVis.setBrick(brick, transform, pos3);

			brickObjects.Add(bVis.gameObject);
		}

		var bc = GetComponent<BoxCollider>();
		if (bc != null){
			bc.center = VAR.V0;
			bc.size = new Vector3(6, 6, 1);
		}
			
		// The z component comes from startScale, which is still zero if this runs before Start.
		return new Vector3(piece.w, piece.h, startScale.z);
	}

	/// <summary>
	/// Undoes OnMouseDown: it detaches the piece from the field, restores the captured scale,
	/// restarts the shake, and tweens back to idlePos.
	/// </summary>
	void reset(){
		
		// move back
		transform.parent = null;
		transform.localScale = startScale;
		
		GetComponent<LTA_Shake>().ActivateNow();
		gameObject.AddComponent<LTA_MoveTo>().Activate(null, idlePos, 0.1f, 0, true, false, true);
	}

	void OnMouseDown(){
		if (!this.enabled){
			return;
		}

		transform.localScale = VAR.V1;
		transform.parent = field.transform;

		Vector3 pos = Input.mousePosition;
		pos.z = transform.position.z - Camera.main.transform.position.z;
		dragStart = Camera.main.ScreenToWorldPoint(pos);
		dragStart.y --;


		
		
		// animation
		GetComponent<LTA_Shake>().StopNow();
	}

	void OnMouseUp(){
		if (!this.enabled){
			return;
		}
		
		
		GetComponent<LTA_Shake>().StopNow();

		if (OnPieceDrop != null){
			// abort starts false, so a handler must set it to true to reject the drop.
			var e = new EventArgsPieceDrop(){ piece = this, abort = false };
			OnPieceDrop(this, e);
			
			// handling drop
			if (e.abort){
				reset();
			}
		}
	}

	void OnMouseDrag(){
		if (!this.enabled){
			return;
		}

		Vector3 pos = Input.mousePosition;
		pos.z = transform.position.z - Camera.main.transform.position.z;
		Vector3 curPos = Camera.main.ScreenToWorldPoint(pos);
		// Keeps the piece 2 units above the pointer.
		curPos.y += 2;

		// Converts to field-local coordinates by subtracting the field's local position, and sets
		// z to 1.5 below the idle z.
		curPos = new Vector3(curPos.x, curPos.y, idlePos.z) - field.transform.localPosition;
		curPos.z = curPos.z - 1.5f;

		transform.localPosition =  curPos;

		// notify move
		if (OnPieceMove != null){
			OnPieceMove(this, new EventArgsPieceMove(){ piece = this });
		}
	}
}
