/*
 * The start: does the engine's part for this game on the engine stand-in. It loads scene 0, then reads
 * commands from standard input, one a line, runs a frame after each and prints the screen:
 *   press NAME   a UI button's onClick (NAME: the button's path, or its end)
 *   click X Y    a mouse press there      touch X Y   a touch that begins there
 *   key NAME     a key down, held and up  frames N    N frames
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Exemple {

	//Application.Quit acaba el programa
	public static bool acabat { get; private set; }

	static Exemple() {
		Application.quitting += () => acabat = true;
	}

	public static void Main() {
		Console.WriteLine(Iniciar(Path.Combine(AppContext.BaseDirectory, "partida")));
		string linia;
		while (!acabat && (linia = Console.ReadLine()) != null) {
			Console.WriteLine(Ordre(linia));
		}
	}

	//Engega el joc amb la partida guardada en aquesta carpeta
	public static string Iniciar(string carpetaPartida) {
		Engine.Reset();
		acabat = false;
		Directory.CreateDirectory(carpetaPartida);
		Application.persistentDataPath = carpetaPartida;
		Engine.BuildScene = Escenes.Construir;
		SceneManager.LoadScene(0);
		Engine.Frame();
		return Pantalla();
	}

	public static string Ordre(string linia) {
		string[] parts = linia.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (parts.FirstOrDefault()) {
		case "press":
			Button boto = Objectes().Where(o => o.Key == parts[1] || o.Key.EndsWith("/" + parts[1]))
				.Select(o => o.Value.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if (boto == null) {
				return "no button " + parts[1];
			}
			if (boto.interactable) {
				boto.onClick.Invoke();
			}
			break;
		case "click":
			Input.Click(Punt(parts));
			break;
		case "touch":
			Input.AddTouch(Punt(parts));
			break;
		case "key":
			Input.PressKey(parts[1]);
			break;
		case "frames":
			frames = int.Parse(parts[1]);
			break;
		default:
			return "commands: press NAME, click X Y, touch X Y, key NAME, frames N";
		}
		for (int i = 0; i < frames && !acabat; i++) {
			Engine.Frame();
		}
		return Pantalla();
	}

	static Vector2 Punt(string[] parts) {
		return new Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
	}

	//L'escena i cada objecte actiu que mostra alguna cosa
	static string Pantalla() {
		StringBuilder pantalla = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
		foreach (KeyValuePair<string, GameObject> objecte in Objectes()) {
			GameObject g = objecte.Value;
			string mostra = string.Empty;
			SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
			if (sr != null) {
				mostra += FormattableString.Invariant($" at ({g.transform.position.x:0.##}, {g.transform.position.y:0.##}) scale {g.transform.localScale.x:0.##}")
					+ (sr.sprite != null ? " sprite " + sr.sprite.name : string.Empty);
			}
			if (g.GetComponent<Text>() != null) {
				mostra += " \"" + g.GetComponent<Text>().text + "\"";
			}
			if (g.GetComponent<Image>()?.sprite != null) {
				mostra += " image " + g.GetComponent<Image>().sprite.name;
			}
			if (g.GetComponent<Slider>() != null) {
				mostra += " slider " + g.GetComponent<Slider>().value;
			}
			if (g.GetComponent<Button>()?.interactable == false) {
				mostra += " disabled";
			}
			if (mostra != string.Empty) {
				pantalla.Append(objecte.Key).Append(':').Append(mostra).Append('\n');
			}
		}
		return pantalla.ToString();
	}

	//Cada objecte actiu amb el seu cami; [n] numera des d'1 els germans d'un mateix nom
	static IEnumerable<KeyValuePair<string, GameObject>> Objectes() {
		return Fills(Engine.Roots, string.Empty);
	}

	static IEnumerable<KeyValuePair<string, GameObject>> Fills(IList<GameObject> germans, string pare) {
		foreach (GameObject g in germans.Where(g => g.activeSelf)) {
			List<GameObject> mateixNom = germans.Where(x => x.name == g.name).ToList();
			string cami = pare + g.name + (mateixNom.Count > 1 ? "[" + (mateixNom.IndexOf(g) + 1) + "]" : string.Empty);
			yield return new KeyValuePair<string, GameObject>(cami, g);
			foreach (KeyValuePair<string, GameObject> fill in Fills(g.transform.Cast<Transform>().Select(t => t.gameObject).ToList(), cami + "/")) {
				yield return fill;
			}
		}
	}
}
