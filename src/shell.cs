using UnityEngine;

public class shell : MonoBehaviour {
   public AudioSource myAudioSource;
   public AudioClip[] shellsounds;
   public float waitTime = 2.0f;

// Use this for initialization
   void Start () {
   }

// Update is called once per frame
   void Update () {
   }

   void OnCollisionEnter (Collision collision) {
      // A landing casing starts no new sound while one is still playing, so repeated contacts
      // during a bounce don't restart or stack it.
      if (!myAudioSource.isPlaying) {
   myAudioSource.clip = shellsounds [Random.Range (0, shellsounds.Length)];
         myAudioSource.Play ();
      }
   }
}
