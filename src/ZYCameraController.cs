using UnityEngine;

public class ZYCameraController : MonoBehaviour 
{
	public static ZYCameraController main;
	public Transform pos1;
	public Transform pos2;
	bool _bIsNear;
	public bool bIsNear
	{ 
		get
		{ 
			return _bIsNear;
		}
		set
		{
			if( _bIsNear != value )
			{
				_bIsNear = value;
				// Re-enabling Update starts a one-second transition from zero; setting the same
				// value again does nothing.
				enabled = true;
				timeCounter = 0;
			}
		}
	}
	/// <summary>
	/// True while a transition is running, since Update disables itself when it finishes.
	/// </summary>
	public bool isPlaying { get{return enabled;} }
	float timeCounter = 1;

	public Rect rectCamera;

	void Awake()
	{
		// The resolution switch happens only when the frame is finished, so the viewport fractions
		// below use the requested size, not Screen.width/height.
		Screen.SetResolution(1024, 714, false);
		main = this;
		enabled = false;
		Rect r = camera.rect;
		r.width = rectCamera.width/1024;
		r.height = rectCamera.height/714;

		r.x = rectCamera.x/1024;
		// rectCamera.y is measured from the top while the viewport is measured from the bottom, so
		// the value is flipped.
		r.y = 1.0f-rectCamera.y/714-r.height;

		camera.rect = r;
	}

	void Update () 
	{
		timeCounter += Time.deltaTime;
		// Past one second the camera snaps exactly to the end pose and stops updating.
		if( timeCounter > 1 )
		{
			if( _bIsNear )
			{
				transform.localPosition = pos2.localPosition;
				transform.localRotation = pos2.localRotation;
				camera.fieldOfView = 30;
			}
			else
			{
				transform.localPosition = pos1.localPosition;
				transform.localRotation = pos1.localRotation;
				camera.fieldOfView = 60;
			}
			enabled = false;
		}
		else
		{
			if( _bIsNear )
			{
				transform.localPosition = Vector3.Lerp(pos1.localPosition, pos2.localPosition, timeCounter);
				transform.localRotation = Quaternion.Lerp(pos1.localRotation, pos2.localRotation, timeCounter);
				camera.fieldOfView = Mathf.Lerp(60, 30, timeCounter );
			}
			else
			{
				transform.localPosition = Vector3.Lerp(pos2.localPosition, pos1.localPosition, timeCounter);
				transform.localRotation = Quaternion.Lerp(pos2.localRotation, pos1.localRotation, timeCounter);
				camera.fieldOfView = Mathf.Lerp(30, 60, timeCounter );
			}
			
		}
	}
}
