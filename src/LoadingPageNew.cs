/*
 * Shows and hides the loading screen by switching its GameObject's active state.
 */
using UnityEngine;

public class LoadingPageNew : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
    }
}
