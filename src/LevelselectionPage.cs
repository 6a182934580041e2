/*
 * Drives a level-selection screen whose unlock progress is a single PlayerPrefs integer stored
 * under StoreManager.LEVELS_UNLOCK. Open shows the page, seeds that count to 1 if it is absent,
 * refreshes the lock icons and scroll position through AssignLocks, then asks AdManager to run
 * level-selection actions. SelectLevel loads a themed scene for an unlocked level, or starts a
 * purchase through AdManager for a locked one. The static UNLOCK_ALL_LEVELS raises the count to 25
 * and refreshes the page through the static Obj reference, which Start and Open set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using System;
using UnityEngine.SceneManagement;

public class LevelselectionPage : MonoBehaviour {

    public static int CurrentLevel = 4;
    int totallevels;
    int unlokedlevelcount;
    GameObject LevelnumberObj;
    public GameObject UnlockAllBtn;
    public GameObject[] AllLevels;

    public static LevelselectionPage Obj;

    public Scrollbar HorizontalBar;

    public List<GameObject> UnlockLevles;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        unlokedlevelcount = 0;
        Obj = this;
    }
	
	public void Open()
    {
        this.gameObject.SetActive(true);
        Obj = this;
        if (!PlayerPrefs.HasKey(StoreManager.LEVELS_UNLOCK))
        {
            PlayerPrefs.SetInt(StoreManager.LEVELS_UNLOCK, 1);
        }
        AssignLocks();

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LvlSelection, LevelselectionPage.CurrentLevel, 0);
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    public void ShowMenu()
    {
        if (UIManager.Obj != null)
        {
            UIManager.Obj.ShowMenuPage();
        }
    }
    public void ShowUpgradePage()
    {
    }

    public void SelectLevel(int Index)
    {
        // Levels are 1-based, so a stored count N allows levels 1 through N; with a count of 3,
        // Index 3 passes and Index 4 goes to the purchase branch.
        if (PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK) >= Index)
        {
            LevelselectionPage.CurrentLevel = Index;
            UIManager.Obj.ShowLoadingPage();
            // The theme cycles every three levels: Index 1 loads Desert, 2 loads Snow and 3 loads
            // Forest, and the pattern repeats up to 15.
            if (Index == 1 || Index == 4 || Index == 7 || Index == 10 || Index == 13)
            {
                SceneManager.LoadScene("Theme_Desert");
            }
            else if (Index == 2 || Index == 5 || Index == 8 || Index == 11 || Index == 14)
            {
                SceneManager.LoadScene("Theme_Snow");
            }
            else if (Index == 3 || Index == 6 || Index == 9 || Index == 12 || Index == 15)
            {
                SceneManager.LoadScene("Theme_Forest");
            }
        }

        else
        {
            Debug.Log("Open Store page....");
            UnlockAllLevels();
        }
    }


    public void UnlockAllLevels()
    {
        Debug.Log("Unlock all here....");
        if (AdManager.instance)
        {
            AdManager.instance.BuyItem(2, true, null);
        }
    }
    /// <summary>
    /// Static so it can be called without a page instance; the screen refresh only happens when Obj
    /// has been set.
    /// </summary>
    public static void UNLOCK_ALL_LEVELS()
    {
        PlayerPrefs.SetInt(StoreManager.LEVELS_UNLOCK, 25);
        if (Obj)
        {
            Obj.AssignLocks();
            Obj.UnlockAllBtn.SetActive(false);
        }
    }

    public void AssignLocks()
    {
        unlokedlevelcount = PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK);
        for (int i = 0; i < AllLevels.Length; i++)
        {
            // Element i stands for level i+1, so a count of 3 unlocks elements 0, 1 and 2.
            if (PlayerPrefs.GetInt(StoreManager.LEVELS_UNLOCK) > i)
            {
                AllLevels[i].transform.FindChild("Lock").gameObject.SetActive(false);
                AllLevels[i].transform.FindChild("Unlock").gameObject.SetActive(true);
            }
            else
            {
                AllLevels[i].transform.FindChild("Unlock").gameObject.SetActive(false);
                AllLevels[i].transform.FindChild("Lock").gameObject.SetActive(true);
            }
        }
        // Sets the scroll position from the unlocked count: 1 to 5 gives 0, 6 to 10 gives 0.5, and
        // 11 or more gives 1.
        if (unlokedlevelcount < 6)
        {
            HorizontalBar.value = 0;
        }
        else if (unlokedlevelcount > 5 && unlokedlevelcount < 11)
        {
            HorizontalBar.value = 0.5f;

        }
        else if (unlokedlevelcount > 10)
        {
            HorizontalBar.value = 1;
        }
        unlokedlevelcount = 0;
    }
}
