/*
 * Runs the in-game hint menu. Each hint button checks the coin balance against its cost, reports
 * an Analytics event, and acts on the letter tiles, which are GameObjects named yellow(Clone) with
 * a controlLletra. It then hides the menu, subtracts the cost and saves through controlGlobal,
 * while a balance below the cost only shows alertBox. Placing hints move a tile into a free answer
 * slot found by initGame, record its vacated spot, and ask initGame whether the answer is now
 * complete; they charge only when a tile was placed. Watching a rewarded video adds coins later
 * through HandleShowResult.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class controlHints : MonoBehaviour
{
	private controlGlobal globals;
	private GameObject controlGame;
	public GameObject alertBox;
	private int COST_SOLVE = 70;
	private int COST_REMOVE_EXTRA_LETTERS = 30;
	private int COST_ADD_RANDOM_LETTER = 20;
	private int COST_ADD_SELECTED_LETTER = 20;
	private int REWARD_VIDEO_COMPLETED = 50;

	// Use this for initialization
	void Start ()
	{
		globals = GameObject.Find ("BasicGlobalVariable").GetComponent<controlGlobal>();	
		controlGame = GameObject.Find ("Controller");
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Show balance in the Hint Menu
		string text = "You have %d coins";
		// Rewritten every frame so the header follows any balance change, including the video
		// reward that arrives later.
		GameObject.Find ("Panel/Panel2/HeaderText").GetComponent<Text> ().text = text.Replace ("%d", globals.Diners+"");
	}

	/// <summary>
	/// Replaces only the first occurrence: ReplaceFirst("LOST", "O", "") gives "LST", and a search
	/// string that is not found returns text unchanged.
	/// </summary>
	public string ReplaceFirst(string text, string search, string replace)
	{
		int pos = text.IndexOf(search);
		if (pos < 0)
		{
			return text;
		}
		return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
	}
	//Búsqueda de la solucio de cadena nomes amb la lleta que hi ha, i el que no concordi s'amaga de la pantalla
	public void removeExtraLetters()
	{
		string solution = string.Empty;
		Debug.Log ("removeExtraLetters");
		if (globals.Diners >= COST_REMOVE_EXTRA_LETTERS) {
			Analytics.CustomEvent ("removeExtraHint", new Dictionary<string, object> () {
			});
			string restName = globals.TVShow;
			// Each tile consumes one matching letter from restName, and a tile whose letter is
			// already used up is hidden; for the title LOST and tiles L, O, O, X, one O and the X
			// are hidden. Which duplicate survives depends on the order FindObjectsOfType returns;
			// tiles already in answer slots are matched too, but stay shown so they can go back.
			foreach (GameObject letter in GameObject.FindObjectsOfType(typeof(GameObject))){
				if(letter.name == "yellow(Clone)"){
					solution = string.Empty + letter.GetComponent<controlLletra> ().getLletra();
					if(restName.Contains(solution)){
						restName = ReplaceFirst(restName, solution, string.Empty);
					}
					else if(letter.GetComponent<controlLletra> ().getPosicio()){
						letter.SetActive(false);
					}
				}
			}

			//Just hide this component (Hints Object)
			this.transform.gameObject.SetActive (false);

			globals.Diners -= COST_REMOVE_EXTRA_LETTERS;	
			//Quan tanquem menu hints guardarem les monedes
			globals.SaveData ();
		} 
		else {
			alertBox.SetActive (true);
		}
	}

	public void close_alertBox(){
		alertBox.SetActive (false);
	}

	public void removeRandomLetter()
	{
		Debug.Log ("removeRandomLetter");
		char letter;
		string searchAbles;
		bool deleted = false;
		List<int> positions = new List<int> ();
		if (globals.Diners >= COST_ADD_RANDOM_LETTER) {
			Analytics.CustomEvent ("randomLetterHint",  new Dictionary<string, object> () {
			});	
			initGame.Coordenada auxPlace = new initGame.Coordenada(); 
			initGame.Coordenada emptyPlace = new initGame.Coordenada(); 
			searchAbles = controlGame.GetComponent<initGame>().TreureBlancs(globals.TVShow);
			foreach (GameObject letra in GameObject.FindObjectsOfType(typeof(GameObject))){
				// deleted stops the search after the first tile is placed, so this hint places at
				// most one letter.
				if(!deleted && letra.name == "yellow(Clone)"){
					//Check if the char is correct checking if exits in the cadena[ string that must contain all set in the right order]
					if(letra.GetComponent<controlLletra> ().getPosicio()){
						letter = letra.GetComponent<controlLletra> ().getLletra();
					
						if (searchAbles.Contains (string.Empty+letter)) {
							//Fem el getEspaiBuit i si exiteix fem el setSolutionPlace i el moviment de la lletra i el "Lock".
							positions=getAllCharPositions(searchAbles, letter);
							emptyPlace = controlGame.GetComponent<initGame>().getEmptySolutionPlace(positions);
							if (emptyPlace!=null){
								float xPos= emptyPlace.posX;
								float yPos= emptyPlace.posY;
								float escala= emptyPlace.escala;
								letra.GetComponent<controlLletra>().setOrdre(emptyPlace.ordre);
								// '#' marks the vacated spot as holding no letter.
								auxPlace.posX=letra.transform.position.x;
								auxPlace.posY=letra.transform.position.y;
								auxPlace.escala=letra.transform.localScale.x;
								auxPlace.lletra='#';
								//Replace sol empty place with the letter
								emptyPlace.lletra=letter;
								
								letra.transform.position= new Vector2(xPos,yPos);
								letra.transform.localScale= new Vector2(escala,escala);
								letra.GetComponent<controlLletra>().setPosicio(false);
								controlGame.GetComponent<initGame>().setSolutionPlace(emptyPlace);
								controlGame.GetComponent<initGame>().AddLetterPlace(auxPlace);
								int correct = controlGame.GetComponent<initGame>().verificarSiCorrecte();
								if(correct==1)
								{
									controlGame.GetComponent<initGame>().NivellSuperat();
								}
								deleted=true;
							}
						}
					}
				}
			}

			//Just hide this component (Hints Object)
			this.transform.gameObject.SetActive (false);

			// The cost is taken only when a tile was placed.
			if (deleted)
				globals.Diners -= COST_ADD_RANDOM_LETTER;	
			//Quan tanquem menu hints guardarem les monedes
			globals.SaveData ();
		} 
		else {
			alertBox.SetActive (true);
		}
	}

	public void removeSelectedLetter()
	{
		// Only logs an Analytics event; nothing is charged or moved.
		Debug.Log ("Selected Letter");
		Analytics.CustomEvent ("selectedLetterHint", new Dictionary<string, object> () {
		});
	}

	public void solve()
	{
		Debug.Log ("Solve Level");
		char letter;
		string searchAbles;
		bool deleted = false;
		List<int> positions = new List<int> ();
		if (globals.Diners >= COST_SOLVE) {
			Analytics.CustomEvent ("solveHint", new Dictionary<string, object> () {
			});	
			initGame.Coordenada auxPlace = new initGame.Coordenada(); 
			initGame.Coordenada emptyPlace = new initGame.Coordenada(); 
			searchAbles = controlGame.GetComponent<initGame>().TreureBlancs(globals.TVShow);
			// Same placement as removeRandomLetter but without the stop flag, so every pool tile
			// whose letter still has an empty slot is placed in one pass, with the completion
			// check run after each one.
			foreach (GameObject letra in GameObject.FindObjectsOfType(typeof(GameObject))){
				if(letra.name == "yellow(Clone)"){
					if(letra.GetComponent<controlLletra> ().getPosicio()){
						letter = letra.GetComponent<controlLletra> ().getLletra();
						if (searchAbles.Contains (string.Empty+letter)) {
							//Fem el getEspaiBuit i si exiteix fem el setSolutionPlace i el moviment de la lletra i el "Lock".
							positions=getAllCharPositions(searchAbles, letter);
							emptyPlace = controlGame.GetComponent<initGame>().getEmptySolutionPlace(positions);
							if (emptyPlace!=null){
								float xPos= emptyPlace.posX;
								float yPos= emptyPlace.posY;
								float escala= emptyPlace.escala;
								letra.GetComponent<controlLletra>().setOrdre(emptyPlace.ordre);
								auxPlace = new initGame.Coordenada();
								auxPlace.posX=letra.transform.position.x;
								auxPlace.posY=letra.transform.position.y;
								auxPlace.escala=letra.transform.localScale.x;
								auxPlace.lletra='#';
								//Replace sol empty place with the letter
								emptyPlace.lletra=letter;
								
								letra.transform.position= new Vector2(xPos,yPos);
								letra.transform.localScale= new Vector2(escala,escala);
								letra.GetComponent<controlLletra>().setPosicio(false);
								controlGame.GetComponent<initGame>().setSolutionPlace(emptyPlace);
								controlGame.GetComponent<initGame>().AddLetterPlace(auxPlace);
								int correct = controlGame.GetComponent<initGame>().verificarSiCorrecte();
								if(correct==1)
								{
									controlGame.GetComponent<initGame>().NivellSuperat();
								}
								deleted=true;
							}
						}
					}
				}
			}

			//Just hide this component (Hints Object)
			this.transform.gameObject.SetActive (false);

			if (deleted)
				globals.Diners -= COST_SOLVE;	
			//Quan tanquem menu hints guardarem les monedes
			globals.SaveData ();
		} 
		else {
			alertBox.SetActive (true);
		}

	}

	public void close()
	{
		Debug.Log ("Close");
		Analytics.CustomEvent ("closeHint", new Dictionary<string, object> () {
		});
		this.transform.gameObject.SetActive (false);
	}

	public void watch_video(){
		Debug.Log ("Watch Video");
		Analytics.CustomEvent ("rewardedVideoHint", new Dictionary<string, object> () {
		});	
		string myPlacementId = "rewardedVideo";
		if (String.IsNullOrEmpty(myPlacementId))
			myPlacementId = null;

		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		// If no ad is ready, nothing is shown and no reward follows, yet the menu still closes.
		if (Advertisement.IsReady (myPlacementId)) {
			Advertisement.Show (myPlacementId, options);
		}
		this.transform.gameObject.SetActive (false);
		alertBox.SetActive (false);
		//Guardem monedes quan visualitzem un video
		globals.SaveData ();
	}

	private void HandleShowResult (ShowResult result)
	{
		// Only a finished video pays REWARD_VIDEO_COMPLETED (50 coins) and saves; skipped or
		// failed videos give nothing.
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Video completed. Offer a reward to the player.");
			globals.Diners += REWARD_VIDEO_COMPLETED;
			globals.SaveData ();
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			//display nothing 
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}

	/// <summary>
	/// Exact, case-sensitive match: ("LOST", 'O') gives [1], and a letter that is not present gives
	/// an empty list.
	/// </summary>
	private List<int> getAllCharPositions(string cadena, char search){
		List<int> listPositions = new List<int>();
		for(int i=0; i<cadena.Length; i++){
			if(cadena[i].Equals(search)){
				listPositions.Add(i);
			}
		}
		return listPositions;
	}
}
