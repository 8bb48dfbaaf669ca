using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example as a player would, on a new save folder.
static class Joc {

	public static string carpeta;

	public static string Nou() {
		carpeta = Path.Combine(Path.GetTempPath(), "joc-" + Guid.NewGuid());
		return Exemple.Iniciar(carpeta);
	}

	public static controlGlobal Globals => GameObject.Find("BasicGlobalVariable").GetComponent<controlGlobal>();

	//Obre el puzle de la fila i la cel.la, amb aquests puzles ja resolts
	public static string Puzle(int fila, int cela, params int[] superats) {
		Nou();
		Globals.levelsSuperats.AddRange(superats);
		Exemple.Ordre("press Play");
		Exemple.Ordre("press levelItem(Clone)[" + fila + "]");
		return Exemple.Ordre("press cuadro(Clone)[" + cela + "]/Image");
	}

	public static List<GameObject> Lletres() =>
		GameObject.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == "yellow(Clone)").ToList();

	public static List<GameObject> AlTaulell() => Lletres().Where(g => g.GetComponent<controlLletra>().getPosicio()).ToList();

	public static string Toca(GameObject g, string ordre = "click") =>
		Exemple.Ordre(FormattableString.Invariant($"{ordre} {g.transform.position.x} {g.transform.position.y}"));

	//Toca, per ordre, una lletra del taulell per cada lletra del text
	public static string Escriu(string text) {
		string pantalla = null;
		foreach (char c in text) {
			pantalla = Toca(AlTaulell().First(g => g.GetComponent<controlLletra>().getLletra() == c));
		}
		return pantalla;
	}

	public static bool Actiu(string nom) => GameObject.Find(nom) != null;

	public static string Consola(Action accio) {
		TextWriter abans = Console.Out;
		StringWriter sortida = new StringWriter();
		Console.SetOut(sortida);
		try {
			accio();
		} finally {
			Console.SetOut(abans);
		}
		return sortida.ToString();
	}
}
