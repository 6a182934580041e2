/*
 * Hands out reusable copies of bullet, muzzle flash, hit effect, grenade and explosion prefabs
 * through the static Obj reference set in Awake. Each getter follows the same two phases on its
 * own list. While the list is under its cap (20 for the four bullet kinds and the muzzle flash, 10
 * for the rest), it instantiates a new copy, records it and returns it. Once the list is full, it
 * reuses the first inactive entry by activating it. An entry comes back into circulation only
 * after something deactivates it, and a getter returns null when every entry is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Poolmanager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other scripts should call the getters only after this object has
	/// woken. If several instances exist, the last one to wake wins.
	/// </summary>
	public static Poolmanager Obj;
	[Header("Gun Bullets")]
	public GameObject BulletRifle;
	public GameObject Bulletshotgun;
	public GameObject Bulletsmg;
	public GameObject Bulletsniper;
	[Header("Gun Hit Effects")]
	public GameObject Muzzleflsheffect;
	public GameObject Hiteffect;
	[Header("Granades")]
	public GameObject Granade1;
	public GameObject Grande2;
	[Header("Explosions")]
	public GameObject Expolosion1;
	public GameObject Expolosion2;
	/// <summary>
	/// Each list holds every copy its getter has ever made, active or not, and its Count is what
	/// the cap check compares against.
	/// </summary>
	public List<GameObject> Bulletriflepool;
	public List<GameObject> Bulletshotgunpool;
	public List<GameObject> Bulletsmgpool;
	public List<GameObject> Bulletsniperpool;
	public List<GameObject> Muzzleeffectpool;
	public List<GameObject> Hiteffectpool;
	public List<GameObject> Granade1pool;
	public List<GameObject> Granade2pool;
	public List<GameObject> Explosion1pool;
	public List<GameObject> Explosion2pool;

	void Awake(){
		Obj = this;
	}

	public GameObject Getriflebulletobj(){
		// With 19 entries, this call instantiates the 20th and returns it. From the 21st call on,
		// only reuse happens. A fresh copy is returned without SetActive, so it keeps the prefab's
		// own active state.
		if (Bulletriflepool.Count < 20){
			GameObject Newbullet = Instantiate (BulletRifle);
			Bulletriflepool.Add(Newbullet);
			return Newbullet;
		}
		// The scan is linear from the start of the list. The chosen entry is activated before it
		// is returned, so the next call cannot hand out the same object.
		for(int i=0; i<Bulletriflepool.Count;i++){
			if (!Bulletriflepool[i].activeSelf){
				Bulletriflepool[i].SetActive(true);
				return Bulletriflepool[i];
			}
		}
		// This is reached only when all 20 copies are still active, so callers must handle a null
		// result.
		return null;
	}

	public GameObject GetShotgunbulletobj(){
		if (Bulletshotgunpool.Count < 20){
			GameObject Newbullet = Instantiate (Bulletshotgun);
			Bulletshotgunpool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Bulletshotgunpool.Count;i++){
			if (!Bulletshotgunpool[i].activeSelf){
				Bulletshotgunpool[i].SetActive(true);
				return Bulletshotgunpool[i];
			}
		}
		return null;
	}

	public GameObject GetSmgbulletobj(){
		if (Bulletsmgpool.Count < 20){
			GameObject Newbullet = Instantiate (Bulletsmg);
			Bulletsmgpool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Bulletsmgpool.Count;i++){
			if (!Bulletsmgpool[i].activeSelf){
				Bulletsmgpool[i].SetActive(true);
				return Bulletsmgpool[i];
			}
		}
		return null;
	}

	public GameObject GetSniperbulletobj(){
		if (Bulletsniperpool.Count < 20){
			GameObject Newbullet = Instantiate (Bulletsniper);
			Bulletsniperpool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Bulletsniperpool.Count;i++){
			if (!Bulletsniperpool[i].activeSelf){
				Bulletsniperpool[i].SetActive(true);
				return Bulletsniperpool[i];
			}
		}
		return null;
	}

	public GameObject GetMuzzleeffectobj(){
		if (Muzzleeffectpool.Count < 20){
			GameObject Newbullet = Instantiate (Muzzleflsheffect);
			Muzzleeffectpool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Muzzleeffectpool.Count;i++){
			if (!Muzzleeffectpool[i].activeSelf){
				Muzzleeffectpool[i].SetActive(true);
				return Muzzleeffectpool[i];
			}
		}
		return null;
	}

	public GameObject GetHiteffectobj(){
		// Hit effects use a smaller cap of 10, which is shared by the grenade and explosion
		// getters below.
		if (Hiteffectpool.Count < 10){
			GameObject Newbullet = Instantiate (Hiteffect);
			Hiteffectpool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Hiteffectpool.Count;i++){
			if (!Hiteffectpool[i].activeSelf){
				Hiteffectpool[i].SetActive(true);
				return Hiteffectpool[i];
			}
		}
		return null;
	}

	public GameObject GetGrande1obj(){
		if (Granade1pool.Count < 10){
			GameObject Newbullet = Instantiate (Granade1);
			Granade1pool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Granade1pool.Count;i++){
			if (!Granade1pool[i].activeSelf){
				Granade1pool[i].SetActive(true);
				return Granade1pool[i];
			}
		}
		return null;
	}

	public GameObject GetGrande2obj(){
		if (Granade2pool.Count < 10){
			GameObject Newbullet = Instantiate (Grande2);
			Granade2pool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Granade2pool.Count;i++){
			if (!Granade2pool[i].activeSelf){
				Granade2pool[i].SetActive(true);
				return Granade2pool[i];
			}
		}
		return null;
	}

	public GameObject GetExplosion1obj(){
		if (Explosion1pool.Count < 10){
			GameObject Newbullet = Instantiate (Expolosion1);
			Explosion1pool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Explosion1pool.Count;i++){
			// As in every getter, only activeSelf is tested, so an entry whose parent is inactive
			// still counts as free.
			if (!Explosion1pool[i].activeSelf){
				Explosion1pool[i].SetActive(true);	
				return Explosion1pool[i];
			}
		}
		return null;
	}

	public GameObject GetExplosion2obj(){
		if (Explosion2pool.Count < 10){
			GameObject Newbullet = Instantiate (Expolosion2);
			Explosion2pool.Add(Newbullet);
			return Newbullet;
		}
		for(int i=0; i<Explosion2pool.Count;i++){
			if (!Explosion2pool[i].activeSelf){
				Explosion2pool[i].SetActive(true);
				return Explosion2pool[i];
			}
		}
		return null;
	}
	
}
