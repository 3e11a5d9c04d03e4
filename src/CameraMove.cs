/*
 * Drives a scene camera that pans and orbits around a ground target. A per-frame coroutine reads
 * single-finger drags and moves two points by the same amount: pos for the look-at target _tar,
 * and worldPos for the camera rig targer. Moves are limited to a box around the origin and mapped
 * to ground axes by the rig's current yaw. Rotation comes from device tilt when the sensor option
 * is on, or from a timed sweep started by StartMove. Both orbit targer and facePoint around _tar
 * and copy targer's rotation onto this object. Start saves the initial pose into _System.scence so
 * that StartCameraInit can return to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraMove : MonoBehaviour {

    /// <summary>
    /// Reference resolution for drag scaling. A finger delta is multiplied by 850/Screen.width and
    /// 480/Screen.height, so a swipe across the same fraction of the screen pans the same distance
    /// at any resolution.
    /// </summary>
    private const float design_width = 850f;
    private const float design_height = 480f;

    public Transform targer;
	[SerializeField]
	Transform _tar;
    public Transform facePoint;
    [SerializeField]
    private Vector3 pos=Vector3.zero;
    [SerializeField]
    private Vector3 StartPos;
    Transform onself;
    public float  move = 2;
    public float diction = 100;
    private Vector3 CenterPos = new Vector3(1, 10, 14);

    /// <summary>
    /// Pan limits for pos. Near yaw 0, both x and z must stay between right and left (-5.5 to 2).
    /// Between yaw 135 and 225, x uses that range and z uses up to down (-3 to 2.5). In the two
    /// side bands, both axes use up to down.
    /// </summary>
    float left = 2f;
    float right = -5.5f;
    float up = -3f;
    float down = 2.5f;

    bool isDragMove;
    Vector3 _pos;
    Vector3 worldPos = Vector3.up;
    /// <summary>
    /// Whether tilting the device orbits the camera. It is loaded per user in Start and is static,
    /// so every instance shares it.
    /// </summary>
    public static bool isOpenSensor;
    [SerializeField]
    int accelerationSpeed;
    [SerializeField]
    int DragMoveSpeed;
    float CreateSpeed;
    private float max;
    /// <summary>
    /// True only during frames in which the single scene touch has moved. It is reset to false on
    /// every one-touch frame that is not on UI.
    /// </summary>
    public static bool isMove=false;
	// Use this for initialization

	void Start () {

        onself = transform;
        targer.localPosition = StartPos;
        _tar.position = pos;
        worldPos = StartPos;
        // _pos keeps the starting target position so that StartCameraInit can restore it.
        _pos = pos;
        // The key is the user name followed by isOpenSensor. A missing key reads as 0, so the
        // default is off. The value 1 turns the sensor on, and any other stored value leaves the
        // static flag as it was.
        int index = PlayerPrefs.GetInt(SdkInit.g_userName+ "isOpenSensor");
        if (index == 0)
        {
            isOpenSensor = false;
        }
        else if (index == 1)
        {
            isOpenSensor = true;
        }
        // The drag loop starts before InitStartRoat, but its first pass waits for the end of the
        // frame, so the initial facing is already set when its body runs.
        StartCoroutine(DragMoveUpdate());
        InitStartRoat();

        // Saved after InitStartRoat, so the stored pose already faces _tar; StartCameraInit
        // restores these three values.
        _System.scence.ScenceStartPos = targer.localPosition;
        _System.scence.ScenceStartFarPos = facePoint.localPosition;
        _System.scence.ScenceStartRot = targer.localRotation;
	}
    /// <summary>
    /// Repeats every frame by starting a fresh copy of itself after waiting for the end of the
    /// frame; it has no exit of its own.
    /// </summary>
    IEnumerator DragMoveUpdate()
    {
        yield return new WaitForEndOfFrame();
        // Nothing moves, not even tilt rotation, unless UIManager.isClickScreen is set and no
        // strong guide is active.
        if (UIManager.isClickScreen&&!StrongGuidanceManager.isStrongGuide)
        {
            DragMove();
            // Only a single touch pans, and only when ScenceManager.isClickUi is not set. Two or
            // more fingers do nothing here.
            if (Input.touchCount == 1 && !ScenceManager.isClickUi)
            
            {
               
               
                isMove = false;
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    //拖动屏幕时能完整现实
                    float dragMoveFix_x = design_width / Screen.width;
                    // On a 1700 by 960 screen both factors are 0.5, so a 40 pixel move counts as
                    // 20 before move and Time.deltaTime are applied.
                    float dragMoveFix_y = design_height / Screen.height;
                    Debug.Log(isMove);
                    isMove = true;
                    float distance_x = Input.GetTouch(0).deltaPosition.x * dragMoveFix_x;
                    float distance_y = Input.GetTouch(0).deltaPosition.y * dragMoveFix_y;
                    //手机移动的方向，视野范围
                    if (targer.eulerAngles.y > 330 || targer.eulerAngles.y < 45)
                    {
                        // Inside the limits the move is applied freely. Outside them, the else
                        // branch accepts only a delta whose sign is opposite to the coordinate, so
                        // pos can only return toward 0. For example, pos.x = 2.1 with distance_x =
                        // -3 lowers pos.x.
                        if (pos.x < left && pos.x > right)
                        {
                            pos.x += -distance_x * move * Time.deltaTime;
                            worldPos.x += -distance_x * move * Time.deltaTime;
                            
                        }
                        else if ((pos.x > 0 && distance_x < 0) || (pos.x < 0 && distance_x > 0))
                        {
                            pos.x += distance_x * move * Time.deltaTime;
                            worldPos.x += distance_x * move * Time.deltaTime;
                        }
                        if (pos.z > right && pos.z < left)
                        {
                            pos.z += -distance_y * move * Time.deltaTime;
                            worldPos.z += -distance_y * move * Time.deltaTime;
                        }
                        else if ((pos.z > 0 && distance_y < 0) || (pos.z < 0 && distance_y > 0))
                        {
                            pos.z += distance_y * move * Time.deltaTime;
                            worldPos.z += distance_y * move * Time.deltaTime;
                        }
                    }
                    else
                    {
                        // Facing the opposite way, screen x and y are added without the sign flip
                        // used near yaw 0.
                        if ((targer.eulerAngles.y > 135 && targer.eulerAngles.y < 225))
                        {
                    

                            if (pos.x < left && pos.x > right)
                            {
                                pos.x += distance_x * move * Time.deltaTime;
                                worldPos.x += distance_x * move * Time.deltaTime;
                            }
                            else if ((pos.x > 0 && distance_x < 0) || (pos.x < 0 && distance_x > 0))
                            {
                                pos.x += distance_x * move * Time.deltaTime;
                                worldPos.x += distance_x * move * Time.deltaTime;
                            }
                            if (pos.z > up && pos.z < down)
                            {
                                pos.z += distance_y * move * Time.deltaTime;
                                worldPos.z += distance_y * move * Time.deltaTime;
                            }
                            else if ((pos.z > 0 && distance_y < 0) || (pos.z < 0 && distance_y > 0))
                            {
                                pos.z += distance_y * move * Time.deltaTime;
                                worldPos.z += distance_y * move * Time.deltaTime;
                            }
                        }

                        if ((targer.eulerAngles.y > 225 && targer.eulerAngles.y < 330))
                        {
                    

                            // The side bands swap axes: a vertical drag moves x and a horizontal
                            // drag moves z. The 45 to 135 band uses the opposite signs.
                            if (pos.x < down && pos.x > up)
                            {
                                pos.x += distance_y * move * Time.deltaTime;
                                worldPos.x += distance_y * move * Time.deltaTime;
                            }
                            else if ((pos.x > 0 && distance_y < 0) || (pos.x < 0 && distance_y > 0))
                            {
                                pos.x += distance_y * move * Time.deltaTime;
                                worldPos.x += distance_y * move * Time.deltaTime;
                            }
                            if (pos.z > up && pos.z < down)
                            {
                                pos.z += -distance_x * move * Time.deltaTime;
                                worldPos.z += -distance_x * move * Time.deltaTime;
                            }
                            else if ((pos.z > 0 && distance_x < 0) || (pos.z < 0 && distance_x > 0))
                            {
                                pos.z += distance_x * move * Time.deltaTime;
                                worldPos.z += distance_x * move * Time.deltaTime;
                            }
                        }

                        if ((targer.eulerAngles.y > 45 && targer.eulerAngles.y < 135))
                        {
                           

                            if (pos.x < down && pos.x > up)
                            {
                                pos.x += -distance_y * move * Time.deltaTime;
                                worldPos.x += -distance_y * move * Time.deltaTime;
                            }
                            else if ((pos.x > 0 && distance_y < 0) || (pos.x < 0 && distance_y > 0))
                            {
                                pos.x += distance_y * move * Time.deltaTime;
                                worldPos.x += distance_y * move * Time.deltaTime;
                            }
                            if (pos.z > up && pos.z < down)
                            {
                                pos.z += distance_x * move * Time.deltaTime;
                                worldPos.z += distance_x * move * Time.deltaTime;
                            }
                            else if ((pos.z > 0 && distance_x < 0) || (pos.z < 0 && distance_x > 0))
                            {
                                pos.z += distance_x * move * Time.deltaTime;
                                worldPos.z += distance_x * move * Time.deltaTime;
                            }
                        }
                    }
                    // pos and worldPos receive the same delta in every branch, so target and
                    // camera translate together and the viewing angle stays the same.
                    _tar.position = pos;
                    targer.position = worldPos;
                }
            }
        }
        StartCoroutine(DragMoveUpdate());
    }

    void DragMove()
    {
        if (isOpenSensor)
        {
            // Tilt between -0.1 and 0.1 is a dead zone and causes no rotation.
            if (Input.acceleration.y > 0.1f)
            {
                InitDragMove(Input.acceleration.y);
            }
            else if(Input.acceleration.y < - 0.1f)
            {
                InitDragMove(Input.acceleration.y);
            }
        }
        if(isDragMove)
        {
            SetDragMove();
        }
    }
    /// <summary>
    /// The angle is accelerationSpeed times the tilt, clamped to ±8 degrees per frame. With
    /// accelerationSpeed 20, a tilt of 0.3 turns 6 degrees and a tilt of 0.5 turns 8.
    /// </summary>
    void InitDragMove(float acc){
        max = accelerationSpeed * acc;
        if (max > 0) {
            max = (accelerationSpeed * acc)>8f ? 8f : (accelerationSpeed * acc);
        }
        else
        {
            max = (accelerationSpeed * acc) < -8f ? -8f : (accelerationSpeed * acc);
        }
        //旋转显示的角度大小
		targer.RotateAround(_tar.position, Vector3.up, max);
        // worldPos is refreshed right after the orbit, so the next pan starts from the rotated
        // position.
        worldPos = targer.position;
        targer.LookAt(_tar, Vector3.up);
        transform.rotation = targer.rotation;
        facePoint.RotateAround(_tar.position, Vector3.up, max);
        facePoint.LookAt(_tar, Vector3.up);
    }
    /// <summary>
    /// Starts a timed sweep. SetDragMove then runs each frame from DragMove, while the drag loop's
    /// screen and guide conditions hold, until the accumulated angle reaches DragMoveSpeed degrees.
    /// </summary>
    public void StartMove()
    {
        Debug.Log("rotate");
        CreateSpeed = 0;
        isDragMove = true;
    }

    /// <summary>
    /// Each frame adds DragMoveSpeed × deltaTime degrees, so the sweep takes about one second in
    /// total. For example, 90 at a deltaTime of 0.02 gives 1.8 degrees per frame over about 50
    /// frames.
    /// </summary>
    void SetDragMove()
    {
        float IncSpeed = DragMoveSpeed * Time.deltaTime;
        CreateSpeed += IncSpeed;
        if(CreateSpeed >= DragMoveSpeed)
        {
            Debug.Log( "1: "+CreateSpeed + ", 2: " + DragMoveSpeed + ", 3: " + IncSpeed);
            isDragMove=false;
            // Trims the last step so the total is exact. With DragMoveSpeed 90, 89 degrees already
            // turned and a step of 1.8, CreateSpeed reaches 90.8 and the step becomes 90 - 89 = 1.
            IncSpeed = DragMoveSpeed - (CreateSpeed - IncSpeed);
            CreateSpeed = 0;
        }
		// Turns about Vector3.down, the opposite direction to a positive tilt rotation about
		// Vector3.up.
		targer.RotateAround(_tar.position, Vector3.down, IncSpeed);
        targer.LookAt(_tar, Vector3.up);
        facePoint.RotateAround(_tar.position, Vector3.down, IncSpeed);
        facePoint.LookAt(_tar, Vector3.up);
        worldPos = targer.position;
        transform.rotation = targer.rotation;
    }

    /// <summary>
    /// Rotating by 0 degrees leaves positions unchanged. The real work is re-aiming targer and
    /// facePoint at _tar, syncing worldPos and copying the rig rotation onto this object.
    /// </summary>
    void InitStartRoat() {
        targer.RotateAround(_tar.position, Vector3.up, 0);
        worldPos = targer.position;
        targer.LookAt(_tar, Vector3.up);
        transform.rotation = targer.rotation;
        facePoint.RotateAround(_tar.position, Vector3.up, 0);
        facePoint.LookAt(_tar, Vector3.up);
    }

    /// <summary>
    /// Restores pan and pose to the values captured in Start. The saved local position and rotation
    /// replace whatever tilt or sweeps had turned.
    /// </summary>
    public void StartCameraInit()
    {

        pos = _pos;
        _tar.position = _pos;
        targer.localPosition = _System.scence.ScenceStartPos;
        facePoint.localPosition = _System.scence.ScenceStartFarPos;
        targer.localRotation = _System.scence.ScenceStartRot;
        InitStartRoat();
    }

}
