/*
 * Several buttons in the puzzle scene share this script, and the object's name picks the action in
 * OnMouseDown. next and back ask initGame to move one level forward or back, may show an ad, and
 * reload the current scene. hint opens the hints panel and back_to_menu loads scene 3. Escape
 * closes open panels one at a time before it leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class controlPaginacio : MonoBehaviour {

    /// <summary>
    /// Hints panel that hint activates.
    /// </summary>
    public GameObject menuHints;
    private GameObject controlGame;
    private controlGlobal globals;
    public AudioClip click;
    private AudioSource aSource;

    // Use this for initialization
    void Start()
    {
        controlGame = GameObject.Find("Controller");
        globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
        aSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        // Every sprite button holds this script: back_to_menu alone answers escape, one step a press
        if (Input.GetKeyUp("escape") && name == "back_to_menu")
        {
            // GameObject.Find returns only active objects, so this checks alertBox, then
            // MenuHints, then NextLevel, and closes the first one that is showing; only when none
            // is open does escape load scene 3.
            GameObject cua = GameObject.Find("alertBox");
            if (cua != null)
            {
                cua.SetActive(false);
            }
            else
            {
                cua = GameObject.Find("MenuHints");
                if (cua != null)
                {
                    cua.SetActive(false);
                }
                else
                {
                    cua = GameObject.Find("NextLevel");
                    if(cua != null)
                    {
                        cua.SetActive(false);
                    }
                    else
                    {
                        SceneManager.LoadScene(3);
                    }
                    
                }
            }
        }
	}

    public void next()
    {
        Debug.Log("CLICKED: next"+Random.Range(0,10000));

        // si s'ha encertat cap a la seguent paraula
        controlGame.GetComponent<initGame>().goToLevel(1);
        // faig aqui la crida a l'anunci
        if (Random.Range(0, globals.video_entre_paginacio + globals.videosVistos) == 0 && globals.level * 100 + globals.sublevel > 103)
        {
            Debug.Log("Toca Video");
            string zone;
            // Half the time the plain zone is used, otherwise the rewarded one, and each choice
            // logs its own analytics event.
            if (Random.Range(0, 2) == 0)
            {
                zone = "video";
                Analytics.CustomEvent("videoOnNextButton", new Dictionary<string, object>());
            }
            else
            {
                zone = "rewardedVideo";
                Analytics.CustomEvent("rewardedVideoOnNextButton", new Dictionary<string, object>());
            }
            // When the chosen zone is not ready nothing is shown, and the click sound is skipped
            // too, because the sound sits in the other branch.
            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone);
            }
        }
        else {
            aSource.PlayOneShot(click);
        }
        // i anem a la following carrega
        transform.gameObject.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void back()
    {
        Debug.Log("CLICKED: back" + Random.Range(0, 10000));

        controlGame.GetComponent<initGame>().goToLevel(0);

        // Same ad gate and zone choice as next, with back-specific event names.
        if (Random.Range(0, globals.video_entre_paginacio + globals.videosVistos) == 0 && globals.level * 100 + globals.sublevel > 103)
        {
            Debug.Log("Toca Video");
            string zone;
            if (Random.Range(0, 2) == 0)
            {
                zone = "video";
                Analytics.CustomEvent("videoOnBackButton", new Dictionary<string, object>());
            }
            else
            {
                zone = "rewardedVideo";
                Analytics.CustomEvent("rewardedVideoOnBackButton", new Dictionary<string, object>());
            }
            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone);
            }
        }
        else
        {
            aSource.PlayOneShot(click);
        }
        // i anem a la previous carrega
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void hint()
    {
        
        Debug.Log("Clicked HINT");
        aSource.PlayOneShot(click);
        Analytics.CustomEvent("hintButtonPressed", new Dictionary<string, object>());
        //  Mostrem els tres botons hints
        menuHints.SetActive(true);
    }

    public void back_to_menu()
    {
        aSource.PlayOneShot(click);
        SceneManager.LoadScene(3);
    }

    void OnMouseDown()
    {
        Debug.Log("CLICK: " + Random.Range(0, 10000));
        // back_to_menu responds to any mouse button, even over UI; the other names require the
        // left button with the pointer off UI.
        if(name == "back_to_menu")
        {
            back_to_menu();
        }
        // Clicks that land on a UI element handled by the EventSystem are ignored here for next,
        // back and hint.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (name == "next")
                {
                    next();
                }
                if (name == "back")
                {
                    back();
                }
                if (name == "hint")
                {
                    hint();
                }
            }
        }
    }
}
