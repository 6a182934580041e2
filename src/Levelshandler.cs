/*
 * Makes itself the shared Levelshandler.Obj, turns the theme on and activates only the level root
 * chosen on the level selection page.
 */
using System.Collections.Generic;
using UnityEngine;

public class Levelshandler : MonoBehaviour {
	public int LevelNo;
	public static Levelshandler Obj;
	public GameObject Theme;
	public List<GameObject> Alllevels;
	public static string[] AnimalNameS = new string[]{"BEAR", "BEAR", "BUFFALO", "CAMEL", "CHEETAH", "CHEETAH", "CHEETAH", "ELEPHANT", "ELEPHANT", "GAZELLA", "GIRAFFE", "GORILLA", "HIPPO", "HYENA", "HYENA", "HYENA", "LION", "RHINO", "RHINO", "RHINO", "SHEEP", "STAG", "TIGER", "TIGER", "TIGER", "WOLF", "WOLF", "WOLF", "WOLF", "ZEBRA"};

	void Awake()
	{
		Obj = this;
		if (Theme != null) 
		{
			Theme.SetActive (true);
		}
		for (int i = 0; i < Alllevels.Count; i++) 
		{
			Alllevels [i].SetActive (false);
		}
		// CurrentLevel is 1-based: level 1 activates Alllevels[0]. A value of 0 or one past the
		// list size throws an out-of-range error.
		Alllevels [LevelselectionPage.CurrentLevel-1].SetActive (true);
	}
	void Update()
	{}
}
