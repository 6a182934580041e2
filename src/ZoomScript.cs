/*
 * While Touch_Enable is set, the slider follows the pointer's viewport height and publishes
 * ZoomValue to the camera, until the left mouse button is released.
 */
using UnityEngine;

public class ZoomScript : MonoBehaviour
{
  public static ZoomScript myScript;
  public GameObject SliderObj;
  public float Height_Min;
  public float Height_Max;
  float Height_Total;
  public bool Touch_Enable;
  Vector2 Pos_Touch;
  public int ZoomValue;


  private void Awake ()
  {
    myScript = this;
  }

  private void Start ()
  {
    Input.multiTouchEnabled = true;
    Height_Total = Height_Max - Height_Min;
  }

  private void Update ()
  {
    if (Touch_Enable) {
      Pos_Touch = Camera.main.ScreenToViewportPoint (Input.mousePosition);
      if (Pos_Touch.y <= Height_Max && Pos_Touch.y >= Height_Min) {
        // Reads the slider before moving it, so the value lags one frame; for example, min 0.2,
        // max 0.6 and slider 0.4 give 0.5 × 0.6 × 20 = 6.
        ZoomValue = (int)(((SliderObj.transform.position.y - Height_Min) / Height_Total) * (Height_Max) * 10 * 2);
        SliderObj.transform.position = new Vector3 (SliderObj.transform.position.x, Pos_Touch.y, 10);
      }
      if (Input.GetMouseButtonUp (0)) {
        Touch_Enable = false;
      }
    }
  }

  private void OnGUI ()
  {
        
  }
}
