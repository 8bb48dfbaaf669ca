/*
 * Sits on each thumbnail that controlSublevel builds and numbers; clicat stores that number as
 * globals.sublevel and saves it, plays the click through the Controller's AudioSource, and loads
 * scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class controlSelectSubLevel : MonoBehaviour {

    public int sublevel;
    private controlGlobal globals;
    private AudioSource aSource;
    public AudioClip click;

    // Use this for initialization
    void Start () {
        globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
        aSource = GameObject.Find("Controller").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void clicat()
    {
        Debug.Log("ENTRA A MOUSE DOWN");
        Debug.Log("SOC EL BOTO: " + sublevel);
        globals.sublevel = sublevel;    //actualitzem el sublevel seleccionat
        globals.SaveData();
        aSource.PlayOneShot(click);
        SceneManager.LoadScene(1);
    }
}
