using UnityEngine;

public class SpawnAnimals : MonoBehaviour {
	public static SpawnAnimals instance;
	public GameObject Animal;
	public Transform[] Spawnpoints;
	public int AnimalCount;
	public int Count;
	public float Delay = 5f;

	void Awake () {
		instance = this;
	}

	void Start () {
		InvokeRepeating ("Spawn", 0, Delay);
	}

	// One animal a Delay apart, at the spawn points in turn, until AnimalCount are out.
	void Spawn () {
		if (Count >= AnimalCount) {
			CancelInvoke ("Spawn");
			return;
		}
		Transform point = Spawnpoints [Count % Spawnpoints.Length];
		Instantiate (Animal, point.position, point.rotation);
		Count++;
	}
}
