/*
 * Start screen: loads saved data into the controlGlobal assigned in the inspector and counts this
 * run. play logs the run count and opens scene 2. Escape logs the elapsed time and version, then
 * quits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class controlStart : MonoBehaviour {

    public controlGlobal globals;
    public AudioClip click;
    private AudioSource aSource;
	private string version = "1.0.1";

    // Use this for initialization
    void Start () {
        globals.LoadData();
        // Incremented after LoadData so the count includes this launch; nothing here saves it.
        globals.numExecucions++;
        aSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown("escape"))
        {
            endGame();
        }
    }

	void endGame()
	{
		Analytics.CustomEvent("gameExit", new Dictionary<string, object>
		{
			{ "time", Time.time },
			{ "version", version }
		});
		Application.Quit();
	}

    public void play()
    {
		Analytics.CustomEvent("gameStart", new Dictionary<string, object>
		{
			{ "numExecucions", globals.numExecucions },
		});
        aSource.PlayOneShot(click);
        SceneManager.LoadScene(2);
    }

}
