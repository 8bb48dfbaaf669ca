/*
 * Plays the example end to end through text commands. Exemple.Ordre returns the rendered screen,
 * and the tests search it for scene numbers, UI paths, text and images. Joc helpers start each
 * test on a new save folder, open a puzzle with chosen sublevels already solved, and spell answers
 * by clicking board tiles. Console output is captured to check analytics and sound lines, and
 * gameInfo.dat is read to confirm coins were saved. Scene 0 is the start screen, 2 the level list,
 * 3 the sublevel grid and 1 the puzzle.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 14, played through the example's scenes and commands.
public class JocTests {

	/// <summary>
	/// Tiles in the answer row sit at y = -0.5; tiles on the board sit at or below -2.5.
	/// </summary>
	static float Y(GameObject g) => g.transform.position.y;

	[Fact]
	public void StartScreenLoadsTheSaveCountsTheLaunchAndQuitsOnEscape() {
		Joc.Nou();
		Joc.Globals.Diners = 99;
		Joc.Globals.SaveData();
		Exemple.Iniciar(Joc.carpeta);
		// The second Iniciar relaunches on the same folder, so it must read the 99 saved above,
		// and the launch count must read 3 by then.
		Assert.Equal((99, 3), (Joc.Globals.Diners, Joc.Globals.numExecucions));
		Assert.StartsWith("scene 2", Exemple.Ordre("press Play"));
		Exemple.Ordre("press back");
		// Escape on the start screen prints the gameExit analytics line and sets acabat.
		Assert.Contains("analytics: gameExit", Joc.Consola(() => Exemple.Ordre("key escape")));
		Assert.True(Exemple.acabat);
	}

	[Fact]
	public void LevelListShowsProgressAndLocks() {
		Joc.Nou();
		Joc.Globals.levelsSuperats.AddRange(new[] { 101, 102 });
		string pantalla = Exemple.Ordre("press Play");
		Assert.Contains("levelItem(Clone)[1]/Panel/LevelDetails/LevelNameParent/levelName: \"Beginner\"", pantalla);
		// Two of level 1's four sublevels are solved, so the slider shows 2 / 4 = 50.
		Assert.Contains("levelItem(Clone)[1]/Panel/LevelDetails/LevelProgress/Slider: slider 50", pantalla);
		Assert.Contains("levelItem(Clone)[2]/Panel/LevelDetails/LevelProgress/Slider/newEncerts: \"0/2\"", pantalla);
		Assert.Contains("levelItem(Clone)[2]/Panel/LevelIcon/Image: image nivell2", pantalla);
		Assert.DoesNotContain("levelItem(Clone)[2]: disabled", pantalla);
		Assert.Contains("levelItem(Clone)[3]: disabled", pantalla);
		// Level 3 unlocks at 4 solved, and 2 are solved, so 2 more are needed.
		Assert.Contains("levelItem(Clone)[3]/Panel/LevelDetails/LevelProgress/Text: \"2 more to unlock\"", pantalla);
		Assert.Contains("levelItem(Clone)[3]/Panel/LevelIcon/filtre_lock", pantalla);
		// Pressing a locked level keeps the list open (scene 2); escape then returns to the start
		// screen.
		Assert.StartsWith("scene 2", Exemple.Ordre("press levelItem(Clone)[3]"));
		Assert.StartsWith("scene 0", Exemple.Ordre("key escape"));
	}

	[Fact]
	public void ChoosingALevelOpensItsSublevels() {
		Joc.Nou();
		Exemple.Ordre("press Play");
		string pantalla = Exemple.Ordre("press levelItem(Clone)[1]");
		Assert.StartsWith("scene 3", pantalla);
		Assert.Equal(1, Joc.Globals.level);
		Assert.Contains("txtLevel: \"Beginner\"", pantalla);
	}

	[Fact]
	public void SublevelsShowFirstPhotosAndSolvedOnes() {
		Joc.Nou();
		Joc.Globals.levelsSuperats.Add(102);
		Exemple.Ordre("press Play");
		string pantalla = Exemple.Ordre("press levelItem(Clone)[1]");
		Assert.Contains("GraellaButons/cuadro(Clone)[4]/Image: image house1", pantalla);
		// 102 is solved, so cell 2 gets the solved filter and cell 1 does not.
		Assert.Contains("GraellaButons/cuadro(Clone)[2]/filtre_superat", pantalla);
		Assert.DoesNotContain("cuadro(Clone)[1]/filtre_superat", pantalla);
		Assert.StartsWith("scene 2", Exemple.Ordre("press back"));
	}

	[Fact]
	public void ChoosingASublevelSavesItAndOpensThePuzzle() {
		string pantalla = Joc.Puzle(1, 2);
		Assert.StartsWith("scene 1", pantalla);
		Assert.Contains("image: at (-1.5, 2.5) scale 1 sprite friends1", pantalla);
		Assert.Equal(2, Joc.Globals.sublevel);
		// Choosing a sublevel writes the save at once, before any puzzle is solved.
		Assert.True(File.Exists(Path.Combine(Joc.carpeta, "gameInfo.dat")));
		Assert.Equal("FRIENDS", Joc.Globals.TVShow);
	}

	[Fact]
	public void SpellingTheTitleSolvesThePuzzle() {
		Joc.Puzle(1, 1);
		// The board holds the answer's letters plus three extras: LOST gives 4 + 3 tiles.
		Assert.Equal(4 + 3, Joc.Lletres().Count);
		Joc.Escriu("LOST");
		Assert.True(Joc.Actiu("NextLevel"));
		Assert.Contains(101, Joc.Globals.levelsSuperats);
		Assert.Equal(2, Joc.Globals.sublevel);
	}

	[Fact]
	public void AWrongAnswerIsShownAndATileGoesBack() {
		Joc.Puzle(1, 3);
		Assert.Equal(9 + 3, Joc.Lletres().Count);
		Assert.Contains("sound: error", Joc.Consola(() => Joc.Escriu("THEOFFIEC")));
		Assert.False(Joc.Actiu("NextLevel"));
		// THEOFFIEC fills the nine answer slots. The two rightmost tiles, E and C, are sent back
		// to the board, and typing CE then completes THEOFFICE.
		foreach (GameObject lletra in Joc.Lletres().Where(g => Y(g) == -0.5f).OrderBy(g => g.transform.position.x).TakeLast(2)) {
			Joc.Toca(lletra);
			Assert.True(Y(lletra) <= -2.5f && lletra.GetComponent<controlLletra>().getPosicio());
		}
		Joc.Escriu("CE");
		Assert.True(Joc.Actiu("NextLevel"));
	}

	[Fact]
	public void APhotoZoomsOneAtATime() {
		Joc.Puzle(1, 1);
		Exemple.Ordre("click -1.5 2.5");
		Exemple.Ordre("frames 20");
		Exemple.Ordre("click 1.5 2.5");
		string pantalla = Exemple.Ordre("frames 20");
		Assert.Contains("foto(Clone)[1]: at (-1.5, 2.5) scale 5", pantalla);
		// While photo 1 is enlarged to scale 5, a click on photo 2 leaves it at its resting scale
		// of 2. Twenty frames let each zoom finish before the check.
		Assert.Contains("foto(Clone)[2]: at (1.5, 2.5) scale 2", pantalla);
		Exemple.Ordre("click -1.5 2.5");
		Assert.Contains("foto(Clone)[1]: at (-1.5, 2.5) scale 2", Exemple.Ordre("frames 20"));
	}

	[Fact]
	public void ATouchTapsLikeAClick() {
		Joc.Puzle(1, 1);
		GameObject lletra = Joc.Lletres()[0];
		Joc.Toca(lletra, "touch");
		// A touch moves the tile into the answer row just as a click would.
		Assert.Equal(-0.5f, Y(lletra), 3);
	}

	[Fact]
	public void PagingMovesBetweenSublevels() {
		Joc.Puzle(1, 1);
		Assert.Contains("sprite friends1", Exemple.Ordre("click 7 4.5"));
		Exemple.Ordre("click -7 4.5");
		// From sublevel 2, the left arrow goes back to 1 and then wraps to 4, the last sublevel,
		// whose photo is house1.
		Assert.Contains("sprite house1", Exemple.Ordre("click -7 4.5"));
		Assert.Equal(4, Joc.Globals.sublevel);
		Assert.StartsWith("scene 3", Exemple.Ordre("click -7 -4.5"));
	}

	[Fact]
	public void EscapeClosesOnePanelAtATime() {
		Joc.Puzle(1, 1);
		Exemple.Ordre("click 7 -4.5");
		Exemple.Ordre("press solve");
		Assert.True(Joc.Actiu("alertBox") && Joc.Actiu("MenuHints"));
		Exemple.Ordre("key escape");
		// Escape closes only the topmost panel: the alert first, then the hint menu.
		Assert.True(!Joc.Actiu("alertBox") && Joc.Actiu("MenuHints"));
		Exemple.Ordre("key escape");
		Assert.False(Joc.Actiu("MenuHints"));
		Joc.Escriu("LOST");
		Exemple.Ordre("key escape");
		Assert.False(Joc.Actiu("NextLevel"));
		Assert.StartsWith("scene 3", Exemple.Ordre("key escape"));
	}

	[Fact]
	public void HintMenuShowsTheBalanceAndCloses() {
		Joc.Puzle(1, 1);
		Assert.Contains("HeaderText: \"You have 10 coins\"", Exemple.Ordre("click 7 -4.5"));
		Exemple.Ordre("press close");
		Assert.False(Joc.Actiu("MenuHints"));
	}

	[Fact]
	public void CoinHintsChargeAndSave() {
		// A fixed seed makes removeRandomLetter pick the same tile on each run.
		Random.InitState(1);
		Joc.Puzle(1, 1);
		Joc.Globals.Diners = 110;
		var llocs = Joc.AlTaulell().Select(g => g.transform.position).ToList();
		Exemple.Ordre("click 7 -4.5");
		Exemple.Ordre("press removeRandomLetter");
		Assert.Equal(6, Joc.AlTaulell().Count);
		GameObject posada = Joc.Lletres().Single(g => !g.GetComponent<controlLletra>().getPosicio());
		Joc.Toca(posada);
		// A hinted tile leaves the board, and tapping it in the answer returns it to one of the
		// board's original spots.
		Assert.Contains(posada.transform.position, llocs);
		//Una lletra de mes que era a la solucio no s'amaga
		GameObject sobrant = Joc.AlTaulell().First(g => !"LOST".Contains(g.GetComponent<controlLletra>().getLletra()));
		Joc.Toca(sobrant);
		Exemple.Ordre("click 7 -4.5");
		Exemple.Ordre("press removeExtraLetters");
		// Of the 7 tiles, the extras are removed except the one tapped into the answer, which
		// leaves 4 + 1 = 5.
		Assert.Equal(5, Joc.Lletres().Count);
		Exemple.Ordre("click 7 -4.5");
		Exemple.Ordre("press solve");
		Assert.True(Joc.Actiu("alertBox"));
		Exemple.Ordre("press alertBox/close");
		Assert.False(Joc.Actiu("alertBox"));
		// The presses above take the balance from 110 to 60, and the file must match.
		Assert.Equal(60, Joc.Globals.Diners);
		Assert.Contains("<diners>60</diners>", File.ReadAllText(Path.Combine(Joc.carpeta, "gameInfo.dat")));
	}

	[Fact]
	public void HintedTilesTakenBackLandOnSpotsOfTheirOwn() {
		Joc.Puzle(1, 1);
		Joc.Globals.Diners = 100;
		Joc.Escriu("O");
		Exemple.Ordre("click 7 -4.5");
		Exemple.Ordre("press solve");
		// Solving costs 70 here, 100 → 30, even with O already placed.
		Assert.Equal(30, Joc.Globals.Diners);
		foreach (GameObject lletra in Joc.Lletres().Where(g => Y(g) == -0.5f)) {
			Joc.Toca(lletra);
		}
		// Every answer tile sent back lands on a different board spot: 7 tiles, 7 positions.
		Assert.Equal(7, Joc.AlTaulell().Select(g => (g.transform.position.x, Y(g))).Distinct().Count());
	}

	[Fact]
	public void SelectedLetterHintOnlyReportsItsEvent() {
		Joc.Puzle(1, 1);
		Exemple.Ordre("click 7 -4.5");
		Assert.Contains("analytics: selectedLetterHint", Joc.Consola(() => Exemple.Ordre("press removeSelectedLetter")));
		// No coins are charged and no tile is removed.
		Assert.Equal(10, Joc.Globals.Diners);
		Assert.Equal(7, Joc.AlTaulell().Count);
	}

	[Fact]
	public void AFinishedVideoPaysFiftyCoins() {
		Joc.Puzle(1, 1);
		Exemple.Ordre("click 7 -4.5");
		Exemple.Ordre("press watch_video");
		// A finished video adds 50 to the default 10, closes the menu and saves.
		Assert.Equal(60, Joc.Globals.Diners);
		Assert.False(Joc.Actiu("MenuHints"));
		Assert.Contains("<diners>60</diners>", File.ReadAllText(Path.Combine(Joc.carpeta, "gameInfo.dat")));
	}

	[Fact]
	public void SuccessPanelShowsBadgesAndContinues() {
		Joc.Puzle(1, 2, 101);
		string pantalla = Joc.Escriu("FRIENDS");
		Assert.Contains("NextLevel/PanelInterior/SeriesCompleted/levelBadge: image nivell1", pantalla);
		// With 101 already solved, solving 102 makes two, which is level 2's threshold, so its
		// badge shows as unlocked.
		Assert.Contains("NextLevel/PanelInterior/UnlockedLevel/Image: image nivell2", pantalla);
		Assert.DoesNotContain("LevelCompleted", pantalla);
		Assert.Contains("sprite office1", Exemple.Ordre("press Continue"));
	}

	[Fact]
	public void TheLastSublevelCompletesTheLevelAndLeadsBackToTheSublevels() {
		Joc.Puzle(1, 4, 101, 102, 103);
		Assert.Contains("NextLevel/PanelInterior/LevelCompleted/levelBadge: image nivell1", Joc.Escriu("HOUSE"));
		// After the last sublevel, sublevel resets to 0, and Continue goes to the grid instead of
		// a next puzzle.
		Assert.Equal(0, Joc.Globals.sublevel);
		Assert.StartsWith("scene 3", Exemple.Ordre("press Continue"));
	}
}
