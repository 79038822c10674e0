/*
 * Drives the level-select screen from PlayerPrefs, where LockNumber counts unlocked levels and
 * LevelNumber is the last level chosen. Awake raises LockNumber to at least LevelNumber, positions
 * the scrollbar, enables that many level buttons and hides their locks. It shows the skip button
 * for levels 1..35 when coins reach 2500. SkipLevel spends 2500 coins, advances LockNumber and
 * reruns Awake to refresh the screen; levelNumber stores the choice and loads the "extra" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelScreen : MonoBehaviour
{
    public GameObject[] levels;
    public GameObject[] LevelLocks;
    public GameObject SkipLevelBtn;
    public Text CoinsTxt;
   public Scrollbar LevelBar;
    // Use this for initialization
    void Awake()
    {
       
  if (PlayerPrefs.GetInt("LockNumber") < PlayerPrefs.GetInt("LevelNumber"))
        {
            PlayerPrefs.SetInt("LockNumber", PlayerPrefs.GetInt("LevelNumber"));
        }


        LevelBarFunc();
        // levels and LevelLocks need at least LockNumber entries, because index i unlocks button i
        // and hides lock i.
        for (int i = 0; i < PlayerPrefs.GetInt("LockNumber"); i++)
        {
            levels[i].GetComponent<Button>().interactable = true;
            LevelLocks[i].SetActive(false);
        }



        if (PlayerPrefs.GetInt("LevelNumber") != 0)
        {
            if (PlayerPrefs.GetInt("LevelNumber") < 36)
            {
                if (PlayerPrefs.GetInt("coins") >= 2500)
                {
                    SkipLevelBtn.SetActive(true);

                }
                else
                {
                    SkipLevelBtn.SetActive(false);
                }
            }
        }
        else  if (PlayerPrefs.GetInt("LevelNumber") == 0)
        {
            SkipLevelBtn.SetActive(false);
        }

    }
    /// <summary>
    /// Moves the bar in steps of four levels; e.g. LockNumber 10 falls in the under-13 band and
    /// sets 0.25. A value of 37 or more leaves the bar as it is.
    /// </summary>
    public void LevelBarFunc()
    {
        if(PlayerPrefs.GetInt("LockNumber") < 5)
        {
            LevelBar.value = 0f;
            print("1");
        }
           else if(PlayerPrefs.GetInt("LockNumber") < 9)
        {
            LevelBar.value = 0.12f;
            print("2");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 13)
        {
            LevelBar.value = 0.25f;
            print("3");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 17)
        {
            LevelBar.value = 0.37f;
            print("4");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 21)
        {
            LevelBar.value = 0.5f;
            print("5");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 25)
        {
            LevelBar.value = 0.62f;
            print("6");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 29)
        {
            LevelBar.value = 0.75f;
            print("7");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 33)
        {
            LevelBar.value = 0.87f;
            print("8");
        }
        else if(PlayerPrefs.GetInt("LockNumber") < 37)
        {
            LevelBar.value = 1f;
            print("9");
        }
    }
    void Update()
    {

    }

    public void SkipLevel()
    {
        if (PlayerPrefs.GetInt("coins") >= 2500)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 2500);
            CoinsTxt.text = PlayerPrefs.GetInt("coins").ToString();
            // A LockNumber of 0 jumps to 2, and other values rise by one up to 36; Awake then
            // applies the unlocks and the skip button again.
            if (PlayerPrefs.GetInt("LockNumber") == 0)
            {
                PlayerPrefs.SetInt("LockNumber", 2);
            }

            else if (PlayerPrefs.GetInt("LockNumber") < 36)
            {

                PlayerPrefs.SetInt("LockNumber", PlayerPrefs.GetInt("LockNumber") + 1);
            }
            Awake();
        }
    }
    public void levelNumber(int i)
    {
        PlayerPrefs.SetInt("LevelNumber", i);
        SceneManager.LoadScene("extra");
    }
}
