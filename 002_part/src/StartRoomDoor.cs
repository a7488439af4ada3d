/*
 * Each use also tells the KillerController on killer_ghost_colider to start chasing, which only
 * sets a flag after the first time, then swings the door.
 */
using UnityEngine;

public class StartRoomDoor : DoorObject {

	public override void activeObject ()
	{
		// 살인마 추적 시작
		GameObject.Find ("killer_ghost_colider").GetComponent<KillerController> ().startChasing ();
		base.activeObject ();		
	}
}
