/*
 * Holds the game state shared by every scene: coins, solved puzzle ids, video and launch counts,
 * and the level catalogue parsed from the levels resource. Awake parses that XML, so every query
 * method needs Awake to have run first. Solved ids are grouped per level by hundreds, so level 2
 * owns 201 to 299. LoadData and SaveData copy the saved fields to and from an XML file in the
 * persistent data folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Xml;

public class controlGlobal : MonoBehaviour {
	//Variables desde Inspector
	[HideInInspector]
	public int Diners;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public int LastUnlockedLevel;
	[HideInInspector]
	public int sublevel;
	[HideInInspector] //Numero de ejecuciones de la aplicacion
	public int numExecucions;
	[HideInInspector] //Para conocer si se ha valorado la app
	public bool appRated;
	[HideInInspector] //TvShow escogido del nivel/sublevel
	public string TVShow;
	[HideInInspector] //Lista de niveles completados
	public List<int> levelsSuperats = new List<int>();
	[HideInInspector] //Videos vistos - XML
	public int videosVistos;
	private TextAsset textXMLLevel_URI;
	/// <summary>
	/// Filled only by getLevelsInfo, which adds one id per unlocked level each time it runs;
	/// isLevelUnlocked reads it, so it stays empty until the level list has been built.
	/// </summary>
	List<int> LlistaUnlockedLevel = new List<int>();
	private int dinersInicials = 10;
	public string zoneId_iOS = "YOUR_IOS_GAME_ID";
	public string zoneId_Android = "rewardedVideo";
	public int video_entre_paginacio = 20;
	public int video_entre_encerts = 10;
	[HideInInspector]
	public XmlDocument levelsXML;

	void Awake() {
		// Keeps this object and the state below alive when a new scene loads; other scripts find
		// it by the name BasicGlobalVariable.
		DontDestroyOnLoad (this.transform.gameObject);
		//XML levels
		textXMLLevel_URI = (TextAsset)Resources.Load("levels");
		levelsXML = loadLevelsXML ();
	}

	public string getZoneID(){
		return zoneId_Android;
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// XmlSerializer needs the public parameterless constructor and the public read/write
	/// properties below; these five values are all that a save file keeps.
	/// </summary>
	[Serializable]
	public class GameData{
		public int diners{ get; set;}
		public int videosVistos{ get; set;}
		public int numExecucions{ get; set;}
		public bool appRated{ get; set;}
		public List<int> levelsSuperats{ get; set;}
		public GameData()
		{
		}
	}

	public class LevelItem{
		//Atributos
		public int levelID{get;set;}
		public string levelName{get;set;}
		public int unlockLimit{get;set;}
		public int sublevelItems{get;set;}
		public int sublevelSuperats{get;set;}
		public bool isLocked{get;set;}
		public string iconImage{get;set;}
		//Constructor
		public LevelItem(){
		}
	}

	//Una vez el XML se ha inicializado
	public int LastLevel(){
		int lastLevel = 0;
		XmlNodeList xmlNodeLevels = levelsXML.SelectNodes("//Levels/Level");
		lastLevel = xmlNodeLevels.Count;
		return lastLevel;
	}

	public string getBadgeFilename(int level){
		// An id with no matching Level node makes SelectSingleNode return null, so the attribute
		// read throws NullReferenceException; the same holds for getLevelName and
		// getUnlockLevelLimit.
		XmlNode levelsItem = levelsXML.SelectSingleNode("//Levels/Level[@id='"+level+"']");
		return levelsItem.Attributes ["levelicon"].Value;
	}

	public string getLevelName(int level){
		XmlNode levelItem = levelsXML.SelectSingleNode("//Levels/Level[@id='"+level+"']");
		return levelItem.Attributes ["levelname"].Value;
	}

	public int getNumSubLevels(int level){
		XmlNodeList sublevelsXML = levelsXML.SelectNodes("//Levels/Level[@id='"+level+"']/Sublevel");
		return sublevelsXML.Count;
	}

	public bool LevelCompleted(){
		// Compares solved and total sublevels of the current level field, not of a parameter.
		return getNumSubLevelsSuperats (level) == getNumSubLevels (level);
	}


	public bool isLevelUnlocked(int level){
		return LlistaUnlockedLevel.Contains (level);
	}

	public int LevelUnlocked(){
		XmlNodeList xmlNodeLevels = levelsXML.SelectNodes("//Levels/Level");
		int unlockLevel;
		int id;
		int unlock = 0;
		//Levels unlocked
		int levelsjugats = levelsSuperats.Count;
		// Keeps the id of the last Level whose unlock threshold equals the number of solved
		// puzzles exactly; with thresholds 0, 5 and 10 and 7 solved, no level matches and 0 is
		// returned.
		foreach (XmlNode node in xmlNodeLevels) {
			Int32.TryParse(node.Attributes["id"].Value, out id);
			Int32.TryParse(node.Attributes["unlock"].Value, out unlockLevel);
			if(unlockLevel - levelsjugats==0){
				//Sino coincideix el ultim jugat sera el primer level
				unlock=id;
			}
		}
		return unlock;
	}

	public bool isSublevelSuperat(int level){
		int i= 0;
		bool found=false;
		bool stopSearch=false;
		// Sorts levelsSuperats in place so the loop can stop at the first value above the target;
		// every holder of this list sees the new order.
		levelsSuperats.Sort ();
		//Greater than biggest element
		for (i=0;i<levelsSuperats.Count && !stopSearch ;i++) {
			if(levelsSuperats[i]==level){
				found=true;
			}
			//Per estalviar recursos sortim quan sabem que no el trobarem
			if (levelsSuperats[i]>level){
				stopSearch=true;
			}
		}
		return found;
	}

	public int getNumSubLevelsSuperats(int level){
		int num=0;
		int i;
		bool stopSearch=false;
		levelsSuperats.Sort ();
		//Greater than biggest element
		for (i=0;i<levelsSuperats.Count && !stopSearch ;i++) {
			// Bounds are exclusive: for level 2 the ids 201 to 299 count, while 200 and 300 do
			// not. With the sorted list [101, 203, 210, 305] the loop counts 2 and stops at 305.
			if(levelsSuperats [i] > (level * 100) && levelsSuperats [i] < ((level + 1) * 100)){
				num++;
			}
			if(levelsSuperats [i] > ((level + 1) * 100)){
				stopSearch=true;
			}
		}
		return num;
	}

	public int getUnlockLevelLimit(int level){
		XmlNode levelsItem = levelsXML.SelectSingleNode("//Levels/Level[@id='"+level+"']");

		int unlockLimit;
		Int32.TryParse (levelsItem.Attributes ["unlock"].Value, out unlockLimit);
		return unlockLimit;
	}

	public List<LevelItem> getLevelsInfo(){
		List<LevelItem> levelsInfoList = new List<LevelItem> ();
		int idNewLevel;
		int unlockLevel;
		XmlNodeList xmlNodeLevels = levelsXML.SelectNodes("//Levels/Level");
		//Levels unlocked
		int levelsjugats = levelsSuperats.Count;
		foreach (XmlNode node in xmlNodeLevels) {
			LevelItem nouItem = new LevelItem ();
			Int32.TryParse(node.Attributes["id"].Value, out idNewLevel);
			Int32.TryParse(node.Attributes["unlock"].Value, out unlockLevel);
			//Guess with database data (content) the level ID, level Name
			nouItem.levelID = idNewLevel;
			nouItem.levelName = node.Attributes["levelname"].Value;
			//Guess which level is locked
			nouItem.isLocked=(unlockLevel - levelsjugats > 0);
			//Guess how many sublevel contains the level (Inferring how many data is stored)
			nouItem.sublevelItems = getNumSubLevels(idNewLevel);
			//Guess : Given the level number, count the number of running sublevels
			nouItem.sublevelSuperats = getNumSubLevelsSuperats(idNewLevel);
			nouItem.unlockLimit = unlockLevel - levelsjugats;
			//Image
			nouItem.iconImage = node.Attributes ["levelicon"].Value;
			//Store the level item in a list
			levelsInfoList.Add(nouItem);
			//Guard last unlocked level
			if (!nouItem.isLocked) {
				LastUnlockedLevel = idNewLevel;
				LlistaUnlockedLevel.Add (idNewLevel);
			}

		}
		return levelsInfoList;
	}

	//XML environment
	public List<string> getFirstImageActualLevel(){
		List<string> fotosInicials= new List<string>();
		// Uses the current level field; a Sublevel without a Foto1 child makes node["Foto1"] null
		// and the read throws.
		XmlNodeList sublevelsXML = levelsXML.SelectNodes("//Levels/Level[@id='"+level+"']/Sublevel");
		foreach (XmlNode node in sublevelsXML) {
			Debug.Log (node["Foto1"].InnerText);
			fotosInicials.Add (node["Foto1"].InnerText);
		}
		return fotosInicials;
	}

	//Reseteja el joc esborrant la partida guardada
	public void ResetData(){
		File.Delete (Application.persistentDataPath + "/gameInfo.dat");
	}

	//Guardem la partida
	public void SaveData(){
		XmlSerializer serializer = new XmlSerializer (typeof(GameData));
		// File.Create truncates any existing save, so each call writes a full snapshot.
		FileStream file = File.Create (Application.persistentDataPath + "/gameInfo.dat");
		GameData data = new GameData ();
		data.diners = Diners;
		data.levelsSuperats = levelsSuperats;
		data.videosVistos = videosVistos;
		data.numExecucions = numExecucions;
		data.appRated = appRated;
		serializer.Serialize (file, data);
		file.Close ();
	}

	public XmlDocument loadLevelsXML(){
		XmlDocument reader = new XmlDocument();
		reader.LoadXml(textXMLLevel_URI.text);
		return reader;
	}

	//Carreguem la partida
	public void LoadData(){
		if (File.Exists (Application.persistentDataPath + "/gameInfo.dat")) {
			XmlSerializer serializer = new XmlSerializer (typeof(GameData));
			FileStream file = File.Open (Application.persistentDataPath + "/gameInfo.dat", FileMode.Open);
			GameData data = null;
			// A corrupt or older-format file makes Deserialize throw InvalidOperationException; it
			// is swallowed, data stays null and the defaults below apply.
			try {
				data = (GameData)serializer.Deserialize (file);
			} catch (InvalidOperationException) {
				//Fitxer de format antic o malmes
			}
			file.Close ();
			if (data != null) {
				Diners = data.diners;
				levelsSuperats = data.levelsSuperats;
				videosVistos=data.videosVistos;
				numExecucions=data.numExecucions;
				appRated=data.appRated;
				// A successful load leaves level and sublevel untouched; only the fallback path
				// sets them.
				return;
			}
		}
		//Si no hi ha fitxer inicialitzem els diners
		Diners = dinersInicials;
		level = 1;
		sublevel = 1;
		videosVistos=0;
		numExecucions=1;
	}
}
