/*
 * Sets up one puzzle of the game scene from the current level and sublevel: the sublevel's photos,
 * an answer slot per letter of its title, and the title's letters with a few random ones as shuffled
 * tiles. It keeps the answer slots and the free pool spots that controlLletra and controlHints move
 * the tiles between, checks the answer, and records a solved puzzle.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class initGame : MonoBehaviour {

	//Lloc d'una lletra: casella de la solucio o lloc del taulell
	public class Coordenada {
		public float posX;
		public float posY;
		public float escala;
		public char lletra = '#'; //'#' = no hi ha cap lletra
		public int ordre;
	}

	//Prefabs i panell d'encert des de l'escena
	public GameObject yellow;
	public GameObject foto;
	public GameObject nextLevel;
	public AudioClip error;
	private controlGlobal globals;
	private AudioSource aSource;
	private float minEscala = 2f;
	private float maxEscala = 5f;
	//Foto ampliada, 0 si cap
	private int imageTouched = 0;
	private int numSubLevels;
	private int lletresExtra = 3;
	private float pas = 1.1f;
	//Caselles de la solucio per ordre, i llocs del taulell que les lletres han deixat lliures
	private List<Coordenada> solucio = new List<Coordenada>();
	private List<Coordenada> llocsLliures = new List<Coordenada>();

	void Start () {
		globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
		aSource = GetComponent<AudioSource>();
		numSubLevels = globals.getNumSubLevels(globals.level);
		XmlNode sublevel = globals.levelsXML.SelectNodes("//Levels/Level[@id='"+globals.level+"']/Sublevel")[globals.sublevel - 1];
		globals.TVShow = sublevel["TVShow"].InnerText;
		//Fotos
		XmlNodeList fotos = sublevel.SelectNodes("*[starts-with(name(), 'Foto')]");
		for (int i = 0; i < fotos.Count; i++) {
			GameObject imatge = (GameObject)Instantiate(foto);
			imatge.transform.position = new Vector2((i - (fotos.Count - 1) / 2f) * 3f, 2.5f);
			imatge.transform.localScale = new Vector3(minEscala, minEscala, 0);
			imatge.transform.Find("image").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Levels/" + fotos[i].InnerText);
		}
		//Caselles de la solucio, amb un espai on el titol te un blanc
		float x = -(globals.TVShow.Length - 1) * pas / 2;
		foreach (char c in globals.TVShow) {
			if (c != ' ') {
				solucio.Add(new Coordenada { posX = x, posY = -0.5f, escala = 1f, ordre = solucio.Count });
			}
			x += pas;
		}
		//Lletres del titol i unes quantes a l'atzar, barrejades
		List<char> lletres = new List<char>(TreureBlancs(globals.TVShow));
		for (int i = 0; i < lletresExtra; i++) {
			lletres.Add((char)('A' + Random.Range(0, 26)));
		}
		for (int i = lletres.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			char aux = lletres[i];
			lletres[i] = lletres[j];
			lletres[j] = aux;
		}
		for (int i = 0; i < lletres.Count; i++) {
			GameObject lletra = (GameObject)Instantiate(yellow);
			lletra.transform.position = new Vector2((i % 8 - 3.5f) * pas, -2.5f - (i / 8) * pas);
			lletra.transform.localScale = new Vector3(1, 1, 0);
			lletra.GetComponent<controlLletra>().setLletra(lletres[i]);
			lletra.GetComponent<controlLletra>().setPosicio(true);
			lletra.transform.Find("text").GetComponent<Text>().text = lletres[i] + "";
		}
	}

	public float getMinEscala(){
		return minEscala;
	}

	public float getMaxEscala(){
		return maxEscala;
	}

	public int getImageTouched(){
		return imageTouched;
	}

	public void setImageTouched(int id){
		imageTouched = id;
	}

	public string TreureBlancs(string text){
		return text.Replace(" ", string.Empty);
	}

	public Coordenada getFirstEmptySolutionPlace(){
		return solucio.Find(c => c.lletra == '#');
	}

	//Primera casella buida entre les d'aquests ordres
	public Coordenada getEmptySolutionPlace(List<int> positions){
		return solucio.Find(c => c.lletra == '#' && positions.Contains(c.ordre));
	}

	public void setSolutionPlace(Coordenada c){
		solucio[c.ordre] = c;
	}

	public void EmptySolutionPlace(int ordre){
		solucio[ordre].lletra = '#';
	}

	public void AddLetterPlace(Coordenada c){
		llocsLliures.Add(c);
	}

	public Coordenada getFirstEmptyLetterPlace(){
		return llocsLliures.Count > 0 ? llocsLliures[0] : null;
	}

	public void DeleteLetterPlace(Coordenada c){
		llocsLliures.Remove(c);
	}

	//0: falten lletres, 1: correcte, 2: plena i erronia
	public int verificarSiCorrecte(){
		string resposta = string.Empty;
		foreach (Coordenada c in solucio) {
			if (c.lletra == '#') {
				return 0;
			}
			resposta += c.lletra;
		}
		return resposta == TreureBlancs(globals.TVShow) ? 1 : 2;
	}

	public void NivellSuperat(){
		int id = globals.level * 100 + globals.sublevel;
		if (!globals.levelsSuperats.Contains(id)) {
			globals.levelsSuperats.Add(id);
		}
		//Seguent sublevel, o 0 despres de l'ultim: controlSuccess torna als sublevels
		globals.sublevel = globals.sublevel < numSubLevels ? globals.sublevel + 1 : 0;
		globals.SaveData();
		nextLevel.SetActive(true);
	}

	public void NivellErroni(){
		Debug.Log("Resposta erronia");
		aSource.PlayOneShot(error);
	}

	//1: seguent sublevel, 0: anterior, donant la volta
	public void goToLevel(int direccio){
		if (direccio == 1) {
			globals.sublevel = globals.sublevel < numSubLevels ? globals.sublevel + 1 : 1;
		} else {
			globals.sublevel = globals.sublevel > 1 ? globals.sublevel - 1 : numSubLevels;
		}
	}
}
