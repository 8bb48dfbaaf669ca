/*
 * Builds the sub-level picker for globals.level. It sets the title, then clones the "cuadro"
 * template into the grid once per image name from getFirstImageActualLevel, numbering clones from
 * 1 in list order and marking completed ones. Escape or back returns to scene 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class controlSublevel : MonoBehaviour {

    private controlGlobal globals;          // per accdeir a dades i llista de nivells
    private GridLayoutGroup gridLayoutGroup;
    private GameObject cuadro;
    public AudioClip click;
    private AudioSource aSource;

    // Use this for initialization
    void Start()
    {
        // Numbering starts at 1, so the completion key id_level*100+k for the third image of level
        // 2 is 203.
        int k =1;   // index pel sublevel
        int id_level;
        List<string> ListImatges = new List<string>();

        aSource = GetComponent<AudioSource>();
        
        globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
        id_level=globals.level;
        GameObject.Find("txtLevel").GetComponent<Text>().text = globals.getLevelName(globals.level);//amb aixo canvio el text del tt
        gridLayoutGroup=GameObject.Find("GraellaButons").GetComponent<GridLayoutGroup>();
        cuadro = GameObject.Find("cuadro");
        ListImatges=globals.getFirstImageActualLevel();
        foreach (string nomImatge in ListImatges )
        {
            GameObject cuadros;
            Sprite spriteFrase = Resources.Load<Sprite>("Levels/" + nomImatge);
            cuadros = Instantiate(cuadro) as GameObject;
            // Parenting to the grid lets GridLayoutGroup place each clone; the scale is set back
            // to 1 on x and y afterwards.
            cuadros.transform.SetParent(gridLayoutGroup.transform);
            cuadros.transform.Find("Image").GetComponent<Image>().sprite = spriteFrase;
            // The clone's controlSelectSubLevel receives k, which its clicat later copies into
            // globals.sublevel.
            cuadros.transform.Find("Image").GetComponent<controlSelectSubLevel>().sublevel = k;
            if (globals.isSublevelSuperat(id_level*100+k))//nivell+sublevel
            {
                cuadros.transform.Find("filtre_superat").gameObject.SetActive(true);

            }

            cuadros.transform.localScale = new Vector3(1, 1, 0);
            k++;
        }
        
        
    }

    // Update is called once per frame
    void Update () {
        // GetKey stays true every frame the key is held, so the load is requested each frame until
        // the scene changes.
        if (Input.GetKey("escape"))
        {
            SceneManager.LoadScene(2);
        }
    }

    public void back()
    {
        aSource.PlayOneShot(click);
        SceneManager.LoadScene(2);
    }
}
