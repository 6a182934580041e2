/*
 * Holds per-level target counts and an animal name, reachable through a static reference set in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTargetList : MonoBehaviour {

    public int TargetKills,HeadTarget,BrainTarget,LungsTarget,HeartTarget;
    public static LevelTargetList Obj;
    public string AnimalName;

    private void Awake()
    {
        // The last instance to wake overwrites Obj, and Obj stays null until some instance wakes.
        Obj = this;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
