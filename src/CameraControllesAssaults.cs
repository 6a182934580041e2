/*
 * Turns touch drags into camera pitch and yaw, and eases the camera's field of view toward a zoom
 * target. Awake finds the UI raycaster and event system, which Start needs to build the pointer
 * data. Each Update steps the field of view and hit-tests each touch against the UI, so a finger
 * on a joystick or slider does not turn the view. It then adds the other touches' drag to
 * rotationX and rotationY and eases the applied angles toward them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraControllesAssaults : MonoBehaviour
{
  /// <summary>
  /// Indexed by Checkslidervalue.Sensitivityvalue, which must stay within 0 to 10.
  /// </summary>
  private int[] Sensitivityvalues = new int[]{200, 300, 500, 600, 700, 800, 850, 900, 950, 1000, 1050};
  /// <summary>
  /// Index of the one touch held on a UI control, or -1 when there is none.
  /// </summary>
  private int Ignorevalue = -1;
  public float _minXAngle;
  public float _maxXAngle;
  public float _minYAngle;
  public float _maxYAngle;
  public float sensitivityX;
  public float sensitivityY;
  private Camera _targetCamera;
  /// <summary>
  /// Static and shared; 60 is the unzoomed value that SetFieldOfView eases the camera toward.
  /// </summary>
  public static float _targetFieldOfView;
  public static float speed;
  public static CameraControllesAssaults myScript;
  public float rotationY;
  public float rotationX;
  private float speedvalue = 0.5f;
  public float CamMin = -90f;
  public float CamMax = 90f;

  public Vector3 firstPoint;
  public Vector3 secondPoint;

  public Vector3 FinalRotWithLerp;
  public float extraXVal;
  public float extraYVal;
  public float xTemp;
  public float yTemp;
  public float downTime;
  public float scopeVal;
  public float tempRotationY;
  public float tempRotationX;
  private bool zoomMode;
  public int _targetZoomVal;
  public GUITexture Btn_Zoom;
  public GUITexture Btn_ZoomSlider;
  public bool Ignorenow;
  public GraphicRaycaster _Raycaster;
  public EventSystem _Eventsystemref;
  private PointerEventData _pointereventdata;
  private Tutorial _Tutorialref;

  private void Awake ()
  {
    myScript = this;
    Ignorenow = false;

    if (_Raycaster == null && GameObject.Find ("CANVAS")) {
      _Raycaster = GameObject.Find ("CANVAS").GetComponent<GraphicRaycaster> ();
    }

    if (_Eventsystemref == null && GameObject.Find ("EventSystem")) {
      _Eventsystemref = GameObject.Find ("EventSystem").GetComponent<EventSystem> ();
    }
  }

  private void Start ()
  {
    Vector3 rot = new Vector3 (-rotationY + extraXVal, rotationX + extraYVal, 0);//center

    transform.localEulerAngles = rot;// set your camera with a relaxing position
    _targetFieldOfView = 60f;
    speed = 20f;
    _targetCamera = GetComponent<Camera> ();

    Input.multiTouchEnabled = true;
    // Needs _Eventsystemref from Awake; this one object is reused for every touch raycast.
    _pointereventdata = new PointerEventData (_Eventsystemref);
    // These overwrite the values used for the initial pose above, so the view then eases from
    // FinalRotWithLerp toward these angles.
    rotationY = -40;
    rotationX = 15;
    if (Tutorial.Obj) {
      _Tutorialref = Tutorial.Obj;
    }
  }

  private Vector2 touchDeltaPosition;
  private Vector2 touchDeltaPercentage;
  private float screenSize;
  public Texture Tex_Zoom1;
  public Texture Tex_Zoom2;
  public static int CamerafingerId = -1;
  private Vector2 Firstposition;
  private Vector2 checkmagnitude;
  // Update is called once per frame
  private void LateUpdate ()
  {

  }

  private void Update ()
  {
    // A paused game or Ignorenow freezes both input and field-of-view easing.
    if (Time.timeScale == 0 || Ignorenow) {
      return;
    }
    SetFieldOfView ();
    if (Input.touchCount > 0) {
      for (int i = 0; i < Input.touches.Length; i++) {
        // Ended and Canceled touches skip the UI test, so an ignored touch keeps that status until
        // it is released below.
        if (Input.GetTouch (i).phase == TouchPhase.Began || Input.GetTouch (i).phase == TouchPhase.Stationary || Input.GetTouch (i).phase == TouchPhase.Moved) {

          _pointereventdata.position = Input.GetTouch (i).position;
          List<RaycastResult> results = new List<RaycastResult> ();
          _Raycaster.Raycast (_pointereventdata, results);

          for (int j = 0; j < results.Count; j++) {
            if (results [j].gameObject.name.Contains ("Joystick") ||
              results [j].gameObject.name.Contains ("Slider") ||
              results [j].gameObject.name.Contains ("Fill") ||
              results [j].gameObject.name.Contains ("Handle")) {

              Ignorevalue = i;
              break;
            }
          }
        }

        if (i != Ignorevalue) {
          screenSize = Mathf.Max (Screen.width, Screen.height);
          touchDeltaPosition = Input.GetTouch (i).deltaPosition;
          touchDeltaPercentage = touchDeltaPosition / screenSize;
          // Drag is a fraction of the longer screen side. For example, 19.2 px on a 1920-wide
          // screen gives 0.01, times 60/40, times 1/1.5 for one touch, times 200, which is 2
          // degrees. A wider field of view and more fingers turn faster.
          rotationX += touchDeltaPercentage.x * (_targetFieldOfView / 40) * (Input.touchCount / 1.5f) * Sensitivityvalues [Checkslidervalue.Sensitivityvalue];
          rotationY += touchDeltaPercentage.y * (_targetFieldOfView / 40) * (Input.touchCount / 1.5f) * Sensitivityvalues [Checkslidervalue.Sensitivityvalue];
        }

        // Frees the ignore slot once that finger lifts, so a later touch at this index rotates
        // again.
        if (Ignorevalue == i && Ignorevalue >= 0) {
          if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {
            Ignorevalue = -1;
          }
        }

        // The limits shift with the field of view; at 60 they are _minYAngle + 1.5 to _maxYAngle +
        // 3.
        rotationY = Mathf.Clamp (rotationY, _minYAngle + (_targetFieldOfView / 40), _maxYAngle + (_targetFieldOfView / 20));

        // While the tutorial count is 0, a drag whose frame delta differs from its first frame's
        // by more than 10 advances it to 1.
        if (_Tutorialref != null && _Tutorialref.count == 0) {
          if (Input.GetTouch (i).phase == TouchPhase.Began) {//Tutorial for pointer
                        Firstposition = Input.GetTouch (i).deltaPosition;
          }
          if (Input.GetTouch (i).phase == TouchPhase.Moved) {//Tutorial for pointer
                        checkmagnitude = (Input.GetTouch (i).deltaPosition - Firstposition);
            if (checkmagnitude.magnitude > 10) {
              _Tutorialref.count = 1;
              _Tutorialref.Enabletexts (1);
            }
                        
          } 
        }
                
      }
    }

    // Adds a drift of at most 0.01 degrees to the final angles.
    extraXVal = Mathf.Sin (Time.time) / 100;
    extraYVal = Mathf.Cos (Time.time) / 100;

    // Each frame this closes a Time.deltaTime × 4 share of the gap, about 7 percent at 60 fps.
    FinalRotWithLerp.x = Mathf.Lerp (FinalRotWithLerp.x, rotationX, Time.deltaTime * 4f) ;
    FinalRotWithLerp.y = Mathf.Lerp (FinalRotWithLerp.y, rotationY, Time.deltaTime * 4f);
    FinalRotWithLerp.z = 0;

    // Pitch is the negated rotationY and yaw is rotationX.
    Vector3 rot = new Vector3 (-FinalRotWithLerp.y + extraXVal, FinalRotWithLerp.x + extraYVal, 0);//center

    transform.localEulerAngles = rot;
  }
   
  private void ButtonEventDown (Vector3 Pos)
  {
    // A press inside the button swaps its texture and toggles the zoom.
    if (Btn_Zoom.GetScreenRect ().Contains (Pos)) {
      if ((Btn_Zoom.texture) == (Tex_Zoom1)) {
        Btn_Zoom.texture = Tex_Zoom2;
      } else {
        Btn_Zoom.texture = Tex_Zoom1;
      }
      ZoomCamera ();
    }
  }

  private void SetFieldOfView ()
  {
    // Moves speed degrees per second and snaps once within 1 degree; going from 60 to 30 at 20
    // takes about 1.45 s before the snap.
    if (_targetFieldOfView != _targetCamera.fieldOfView) {
      if (_targetCamera.fieldOfView > _targetFieldOfView + 1) {
        _targetCamera.fieldOfView -= Time.deltaTime * speed;
      } else if (_targetCamera.fieldOfView < _targetFieldOfView - 1) {
        _targetCamera.fieldOfView += Time.deltaTime * speed;
      } else {
        _targetCamera.fieldOfView = _targetFieldOfView;
      }
    }
  }

  public void ZoomCamera ()
  {
    // Toggles between _targetZoomVal minus the slider's ZoomValue and the normal 60.
    if (!zoomMode) {
      zoomMode = true;
      _targetFieldOfView = _targetZoomVal - ZoomScript.myScript.ZoomValue;
    } else {
      zoomMode = false;
      _targetFieldOfView = 60;
    }
  }

  public void ExtraZoom ()
  {
    // Recomputes the zoomed target without toggling zoomMode.
    _targetFieldOfView = _targetZoomVal - ZoomScript.myScript.ZoomValue;
  }
}
