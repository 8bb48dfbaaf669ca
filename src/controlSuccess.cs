using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class controlSuccess : MonoBehaviour {

    private controlGlobal globals;

	// Use this for initialization
	void Awake () {
        globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
        //Mostrem la informacio que toqui 
        Sprite badge = Resources.Load<Sprite>("iconImages/" + globals.getBadgeFilename(globals.level));


        if (globals.LevelCompleted())
        {
            //tota la serie
            this.transform.Find("PanelInterior/LevelCompleted").gameObject.SetActive(true);

            this.transform.Find("PanelInterior/LevelCompleted/levelBadge").GetComponent<Image>().sprite = badge;

        }
        else
        {//tan sols el nivell
            this.transform.Find("PanelInterior/SeriesCompleted").gameObject.SetActive(true);
            this.transform.Find("PanelInterior/SeriesCompleted/levelBadge").GetComponent<Image>().sprite = badge;
        }
        // i per si ha desbloqueijat algun altre nivell...
        int levelUnlocked = globals.LevelUnlocked();
        if (levelUnlocked > 0)
        {
            badge = Resources.Load<Sprite>("iconImages/" + globals.getBadgeFilename(levelUnlocked));
            this.transform.Find("PanelInterior/UnlockedLevel/Image").GetComponent<Image>().sprite = badge;
            this.transform.Find("PanelInterior/UnlockedLevel").gameObject.SetActive(true);
        }

    }


    public void Continue()
    {
        if (Random.Range(0, globals.video_entre_encerts+globals.videosVistos) == 0 && globals.level * 100 + globals.sublevel > 103)
        {
            Debug.Log("Toca Video");
            string zone;
            if (Random.Range(0, 2) == 0)
            {
                zone = "video";
            }
            else
            {
                zone = "rewardedVideo";
            }
            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone);
            }
        }

        // anem a la seguent carrega
        if (globals.sublevel == 0)
        {
            // ja estem al principi de tot
            SceneManager.LoadScene(3);
        }
        else
        {
            // mirem si estavem a la galeria d'imatges, i ja hem anat a la pantalla de selecció de sublevels ja que anem per cada sublevel de forma secuencial.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
