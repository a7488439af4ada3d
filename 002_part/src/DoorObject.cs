/*
 * Swings a door about AXIS_OBJECT. setup stores the closed rotation and an open one MAX_ANGLE
 * degrees further round y. activeObject starts a slerp from the current rotation toward the
 * rotation opposite doorState, and Update advances it each frame. Calls made during a swing are
 * ignored.
 */
using UnityEngine;

public class DoorObject : FieldObject {

    public float MAX_ANGLE = 80.0f;
    public float DOOR_SPEED = 2.0f;
	public GameObject AXIS_OBJECT;
    public AudioClip openSound;
    public AudioClip closeSound;


	protected bool doorState = false;	
	private bool isanim = false;
	private float animTime = 0.0f;

    private Quaternion closeRotation;
    private Quaternion openRotation;
	private Quaternion fromRotation;
	private Quaternion toRotation;
	private Transform doorAxis;

	void Start()
	{
		setup ();
	}
	
	void Update()
	{		
		if (isanim) {
			// animTime runs from 0 to 1, so with DOOR_SPEED 2 a swing takes about half a second.
			animTime += Time.deltaTime * DOOR_SPEED;
			doorAxis.rotation = Quaternion.Slerp(fromRotation,toRotation,animTime);
			
			if (animTime>=1.0f){
				isanim = false;
				// doorState flips only when the swing finishes, so it describes the last completed
				// position.
				doorState = !doorState;
			}
		}	
	}
	
	public override void activeObject ()
	{
		if (!isanim) { 
			if (doorState) { 
	            toRotation = closeRotation;
                audio.clip = closeSound;
                audio.Play();
            }
			else{
				toRotation = openRotation;
                audio.clip = openSound;
                audio.Play();
            }
			
			isanim = true;
			animTime = 0.0f;
			fromRotation = doorAxis.rotation;
		}
	}

	protected void setup() {
		doorAxis = AXIS_OBJECT.transform;
        closeRotation = doorAxis.rotation;
		Vector3 angle = closeRotation.eulerAngles;
		angle.y += MAX_ANGLE;
		openRotation = Quaternion.Euler (angle);
	}
}
