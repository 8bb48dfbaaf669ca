/*
 * Builds the level selection list: for each level from controlGlobal.getLevelsInfo it instantiates
 * the levelItem prefab under LevelContainer and fills in name, progress and icon. Locked levels
 * get a grey, disabled button showing how many more puzzles unlock them. Unlocked ones get a
 * progress bar and a red, yellow or green button. Escape or the back button returns to scene 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class controlLevel : MonoBehaviour {
	private int level;
	private int i;
	//Level item panel
	public GameObject levelItem;
	//Global variables
	private controlGlobal globals;

    //Audio
    public AudioClip click;
    private AudioSource aSource;
    // Use this for initialization

    void Start () {
        aSource = GetComponent<AudioSource>();
        globals = GameObject.Find ("BasicGlobalVariable").GetComponent<controlGlobal>();
		Sprite s;
		int scaledProgress;
		//Parent
		VerticalLayoutGroup Container = GameObject.Find("LevelContainer").GetComponent<VerticalLayoutGroup>();
		//LEVELS 
		List<controlGlobal.LevelItem> levelsInfoList = new List<controlGlobal.LevelItem> ();
		// getLevelsInfo also records the unlocked ids in controlGlobal, which isLevelUnlocked
		// reads later.
		levelsInfoList = globals.getLevelsInfo ();
		foreach(controlGlobal.LevelItem item in levelsInfoList){
			//Create panel item
			GameObject panel_item = (GameObject)Instantiate(levelItem);
			//Add the panel to the level list
			panel_item.transform.SetParent(Container.transform);
			// Reset after SetParent, which keeps the world scale and would otherwise leave the
			// panel scaled relative to the container.
			panel_item.transform.localScale = new Vector3(1,1,0);
			//active levelbutton indent
			panel_item.GetComponent<controlLevelItem> ().level = item.levelID;
			//Set level info from XML or user info
			panel_item.transform.Find ("Panel/LevelDetails/LevelNameParent/levelName").GetComponent<Text> ().text = item.levelName;
			if (item.isLocked) {
				//Load locked image
				s = Resources.Load<Sprite>("Images/boto_gris_locked");
				//Hide progress bar
				panel_item.transform.Find ("Panel/LevelDetails/LevelProgress/Slider").gameObject.SetActive (false);
				//Progress shows unlock condition
				panel_item.transform.Find ("Panel/LevelDetails/LevelProgress/Text").GetComponent<Text> ().text = panel_item.transform.Find ("Panel/LevelDetails/LevelProgress/Text").GetComponent<Text> ().text.Replace ("%d", item.unlockLimit+"");
				//Disable level button
				panel_item.GetComponent<Button> ().interactable = false;
				//Display level icon
				panel_item.transform.Find ("Panel/LevelIcon/Image").GetComponent<Image> ().sprite = s;
				panel_item.transform.Find("Panel/LevelIcon/Image").GetComponent<Image>().color= new Color32(139,139,139,139);
			} else {
				//Progress calculation based on sublevels sucessfully completed
				scaledProgress = item.sublevelSuperats * 100 / item.sublevelItems;
				//check threshold to display a level icon depending on the progress bar
				if (scaledProgress < 33) {
					s = Resources.Load<Sprite>("Images/boto_vermell");
				} else if (scaledProgress < 66) {
					s = Resources.Load<Sprite>("Images/boto_groc");
					
				} else {
					s = Resources.Load<Sprite>("Images/boto_verd");
				}
				//Fill progress bar with the new progress
				panel_item.transform.Find ("Panel/LevelDetails/LevelProgress/Slider").GetComponent<Slider> ().value = scaledProgress;
				//Show part of the level completed
				panel_item.transform.Find ("Panel/LevelDetails/LevelProgress/Slider/newEncerts").GetComponent<Text> ().text = item.sublevelSuperats + "/" + item.sublevelItems;
				//Display level icon
				panel_item.transform.Find ("Panel/LevelIcon/Image").GetComponent<Image> ().sprite = s;
			}
			// A named icon replaces the coloured button sprite; for locked levels the grey tint
			// stays and the lock overlay is shown. A missing sprite makes Resources.Load return
			// null.
			if (item.iconImage != string.Empty) {
				//load level icon image
				s= Resources.Load<Sprite>("iconImages/"+item.iconImage);
				//Load level icon
				panel_item.transform.Find ("Panel/LevelIcon/Image").GetComponent<Image> ().sprite = s;
				if (item.isLocked) {
					//Load lock image above the icon
					panel_item.transform.Find ("Panel/LevelIcon/filtre_lock").gameObject.SetActive (true);
				} 
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//User press key or button on device
		if (Input.GetKeyDown("escape")){
			SceneManager.LoadScene (0);
		}
	}
		
	public void back(){
        aSource.PlayOneShot(click);
        SceneManager.LoadScene (0);

	}
}
