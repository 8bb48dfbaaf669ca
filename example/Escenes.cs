/*
 * The scenes' objects, by build index (0 start, 1 game, 2 level list, 3 sublevels), under the names
 * that the scripts look up and wired as the scenes were: public fields, prefabs and each button's
 * onClick. The game scene is about 16 by 10 units around (0, 0).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of one scene, chosen by build index, as Engine.BuildScene runs while a scene
/// loads. Nou, Etiqueta and Boto create named objects under an optional parent, with labels and
/// button listeners. Each scene builder adds the scripts' behaviours, fills their public fields
/// with sounds, sprites and prefabs, and binds each onClick to a behaviour instance made here.
/// Objects start inactive where a script shows them later.
/// </summary>
public static class Escenes {

	public static void Construir(int escena) {
		// An index outside 0 to 3 matches no case and builds nothing.
		switch (escena) {
		case 0: Inici(); break;
		case 1: Joc(); break;
		case 2: Nivells(); break;
		case 3: Subnivells(); break;
		}
	}

	/// <summary>
	/// The parent is set before SetActive, so the new object's active state is judged within the
	/// parent's tree.
	/// </summary>
	static GameObject Nou(string nom, GameObject pare = null, bool actiu = true) {
		GameObject g = new GameObject(nom);
		if (pare != null) {
			g.transform.SetParent(pare.transform);
		}
		g.SetActive(actiu);
		return g;
	}

	static GameObject Etiqueta(string nom, GameObject pare, string text) {
		GameObject g = Nou(nom, pare);
		g.AddComponent<Text>().text = text;
		return g;
	}

	/// <summary>
	/// The label under each button is named "Text" and shows the button's own name, so a button can
	/// be found by that name.
	/// </summary>
	static GameObject Boto(string nom, GameObject pare, Action clic) {
		GameObject g = Nou(nom, pare);
		Etiqueta("Text", g, nom);
		g.AddComponent<Button>().onClick.AddListener(clic);
		return g;
	}

	static AudioSource AmbSo(GameObject g) {
		return g.AddComponent<AudioSource>();
	}

	static void Inici() {
		// Engine keeps only objects marked by DontDestroyOnLoad across a load, so this check adds
		// a BasicGlobalVariable only when none survived.
		if (GameObject.Find("BasicGlobalVariable") == null) {
			Nou("BasicGlobalVariable").AddComponent<controlGlobal>();
		}
		GameObject inici = Nou("Start");
		AmbSo(inici);
		controlStart control = inici.AddComponent<controlStart>();
		// Found after the check, so this is either the surviving object or the one just made.
		control.globals = GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();
		control.click = new AudioClip("click");
		Boto("Play", null, control.play);
	}

	static void Nivells() {
		Nou("LevelContainer").AddComponent<VerticalLayoutGroup>();
		GameObject nivells = Nou("Levels");
		AmbSo(nivells);
		controlLevel control = nivells.AddComponent<controlLevel>();
		control.click = new AudioClip("click");
		//Prefab d'una fila
		GameObject item = GameObject.Prefab("levelItem");
		AmbSo(item);
		controlLevelItem fila = item.AddComponent<controlLevelItem>();
		fila.click = new AudioClip("click");
		item.AddComponent<Button>().onClick.AddListener(fila.clicat);
		GameObject panel = Nou("Panel", item);
		GameObject detalls = Nou("LevelDetails", panel);
		Etiqueta("levelName", Nou("LevelNameParent", detalls), string.Empty);
		GameObject progres = Nou("LevelProgress", detalls);
		GameObject slider = Nou("Slider", progres);
		slider.AddComponent<Slider>();
		Etiqueta("newEncerts", slider, string.Empty);
		Etiqueta("Text", progres, "%d more to unlock");
		GameObject icona = Nou("LevelIcon", panel);
		Nou("Image", icona).AddComponent<Image>();
		// The lock filter starts inactive.
		Nou("filtre_lock", icona, false).AddComponent<Image>().sprite = new Sprite("lock");
		control.levelItem = item;
		Boto("back", null, control.back);
	}

	static void Subnivells() {
		Etiqueta("txtLevel", null, string.Empty);
		Nou("GraellaButons").AddComponent<GridLayoutGroup>();
		//Cel.la que controlSublevel copia
		GameObject cuadro = Nou("cuadro");
		GameObject imatge = Nou("Image", cuadro);
		imatge.AddComponent<Image>();
		controlSelectSubLevel cela = imatge.AddComponent<controlSelectSubLevel>();
		cela.click = new AudioClip("click");
		imatge.AddComponent<Button>().onClick.AddListener(cela.clicat);
		Nou("filtre_superat", cuadro, false).AddComponent<Image>().sprite = new Sprite("solved");
		// A second root named Controller that holds only a sound source.
		AmbSo(Nou("Controller"));
		GameObject subnivells = Nou("Sublevels");
		AmbSo(subnivells);
		controlSublevel control = subnivells.AddComponent<controlSublevel>();
		control.click = new AudioClip("click");
		Boto("back", null, control.back);
	}

	static void Joc() {
		GameObject controller = Nou("Controller");
		AmbSo(controller);
		initGame joc = controller.AddComponent<initGame>();
		joc.error = new AudioClip("error");
		//Prefab de la lletra
		joc.yellow = GameObject.Prefab("yellow");
		// Sorting order 2 is above the photos' 1, so Physics.Raycast picks a letter over a photo
		// where their boxes overlap.
		joc.yellow.AddComponent<SpriteRenderer>().sortingOrder = 2;
		AmbSo(joc.yellow);
		controlLletra lletra = joc.yellow.AddComponent<controlLletra>();
		lletra.put = new AudioClip("put");
		lletra.remove = new AudioClip("remove");
		Etiqueta("text", joc.yellow, string.Empty);
		//Prefab de la foto
		joc.foto = GameObject.Prefab("foto");
		joc.foto.AddComponent<SpriteRenderer>().sortingOrder = 1;
		joc.foto.AddComponent<controlImage>();
		Nou("image", joc.foto).AddComponent<SpriteRenderer>();
		Nou("TouchInput").AddComponent<OnTouchDown>();
		//Menu de pistes i avis
		GameObject menu = Nou("MenuHints", null, false);
		controlHints pistes = menu.AddComponent<controlHints>();
		GameObject panel = Nou("Panel2", Nou("Panel", menu));
		Etiqueta("HeaderText", panel, string.Empty);
		Boto("removeExtraLetters", panel, pistes.removeExtraLetters);
		Boto("removeRandomLetter", panel, pistes.removeRandomLetter);
		Boto("removeSelectedLetter", panel, pistes.removeSelectedLetter);
		Boto("solve", panel, pistes.solve);
		Boto("close", panel, pistes.close);
		Boto("watch_video", panel, pistes.watch_video);
		// The alert box is a separate hidden root, not a child of the menu.
		pistes.alertBox = Nou("alertBox", null, false);
		Etiqueta("Text", pistes.alertBox, "Not enough coins");
		Boto("close", pistes.alertBox, pistes.close_alertBox);
		//Botons de sprite
		foreach (var (nom, x, y) in new[] { ("back", -7f, 4.5f), ("next", 7f, 4.5f), ("hint", 7f, -4.5f), ("back_to_menu", -7f, -4.5f) }) {
			GameObject boto = Nou(nom);
			boto.transform.position = new Vector2(x, y);
			boto.AddComponent<SpriteRenderer>();
			AmbSo(boto);
			controlPaginacio paginacio = boto.AddComponent<controlPaginacio>();
			paginacio.menuHints = menu;
			paginacio.click = new AudioClip("click");
		}
		//Panell d'encert
		joc.nextLevel = Nou("NextLevel", null, false);
		controlSuccess exit = joc.nextLevel.AddComponent<controlSuccess>();
		GameObject interior = Nou("PanelInterior", joc.nextLevel);
		// Both badges are named levelBadge, told apart by their parents LevelCompleted and
		// SeriesCompleted.
		Nou("levelBadge", Nou("LevelCompleted", interior, false)).AddComponent<Image>();
		Nou("levelBadge", Nou("SeriesCompleted", interior, false)).AddComponent<Image>();
		Nou("Image", Nou("UnlockedLevel", interior, false)).AddComponent<Image>();
		Boto("Continue", joc.nextLevel, exit.Continue);
	}
}
