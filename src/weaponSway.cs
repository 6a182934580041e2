using UnityEngine;

public class weaponSway : MonoBehaviour {
   public float maxrotate = 15.0f;
   public float speed = 2f;
   public float smooth = 0.3f;
   public Transform myCamera; //FPS camera, not the weapon itself
   private Vector3 originalLocalRot; //The original rotation of the weapon
   public bool doaim;
   public float Ytilt, Xtilt;
   private float clamp;
   private Vector3 prevRotation;

   void Start () {
      originalLocalRot = transform.localEulerAngles;
      prevRotation = myCamera.eulerAngles;
   }

   void LateUpdate () {

      // Aiming limits sway to a sixth, e.g. 15 becomes 2.5 degrees.
      if (doaim) {
         clamp = maxrotate / 6f;
      } else {
         clamp = maxrotate;
      }

      // Angular speed in degrees per second; Euler values wrap at 360, so crossing zero gives a
      // large jump that the clamp below bounds.
      Vector3 deltaRotation = (myCamera.eulerAngles - prevRotation) / Time.deltaTime;
      prevRotation = myCamera.eulerAngles;
      // Dividing by 20 then cutting the fraction turns slow turns either way into zero tilt, e.g.
      // 39 deg/s gives 1, -39 gives -1 and 19 or -19 gives 0.
      Ytilt = deltaRotation.y / 20f;
      Xtilt = deltaRotation.x / 20f;
      Ytilt = (int)Ytilt;
      Xtilt = (int)Xtilt;
      Ytilt = Mathf.Clamp (Ytilt, -clamp, clamp);
      Xtilt = Mathf.Clamp (Xtilt, -clamp, clamp);

      Vector3 SlerpTo = new Vector3 (originalLocalRot.x - Xtilt, originalLocalRot.y - Ytilt, originalLocalRot.z);
      // A zero step happens while paused; blending is skipped so the weapon holds its pose.
      if (Time.deltaTime != 0) {
         transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (SlerpTo), smooth * Time.deltaTime * speed);
      }

   }
}
