using UnityEngine;
using UnityEngine.SceneManagement;

public class controlLevelItem : MonoBehaviour {

    private controlGlobal globals;
    public int level;
    public AudioClip click;//so de seleccionar element
    private AudioSource aSource;

    // Use this for initialization
    void Start () {
        globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
        aSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void clicat()
    {
        globals.level = level;  // actualitza el nivell en el objecte global
        aSource.PlayOneShot(click);
        SceneManager.LoadScene(3);
        
    }
}
