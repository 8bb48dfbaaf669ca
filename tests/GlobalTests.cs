/*
 * Checks controlGlobal on its own, with no scenes loaded. It covers a save written by one instance
 * and read back by a second on the same folder, the defaults when the save is missing or
 * unreadable, the three-level catalogue, unlock thresholds, and progress counted from solved codes
 * of the form level × 100 + sublevel. Each test starts from Nou, which resets the engine world and
 * points persistentDataPath at a folder.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 15 and 16: controlGlobal's saved game and level catalogue.
public class GlobalTests {

	static controlGlobal Nou(string carpeta = null) {
		Engine.Reset();
		// Passing the previous test's folder makes the new instance read the same gameInfo.dat,
		// which is how a restart is simulated; null gives a fresh empty folder.
		Application.persistentDataPath = carpeta ?? Directory.CreateTempSubdirectory().FullName;
		return new GameObject("BasicGlobalVariable").AddComponent<controlGlobal>();
	}

	[Fact]
	public void SavedGameSurvivesARestart() {
		controlGlobal globals = Nou();
		globals.LoadData();
		globals.Diners = 42;
		globals.levelsSuperats.AddRange(new[] { 101, 102 });
		globals.videosVistos = 3;
		globals.numExecucions = 7;
		globals.appRated = true;
		globals.SaveData();

		controlGlobal restart = Nou(Application.persistentDataPath);
		restart.LoadData();
		Assert.Equal(42, restart.Diners);
		Assert.Equal(new List<int> { 101, 102 }, restart.levelsSuperats);
		Assert.Equal(3, restart.videosVistos);
		Assert.Equal(7, restart.numExecucions);
		Assert.True(restart.appRated);
		// level is not restored from the save: it reads 0, not the 1 that a missing save sets.
		Assert.Equal(0, restart.level);

		restart.ResetData();
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "gameInfo.dat")));
	}

	[Fact]
	public void NoSaveOrACorruptOneGivesTheDefaults() {
		controlGlobal globals = Nou();
		globals.LoadData();
		Assert.Equal(10, globals.Diners);
		Assert.Equal(3, globals.getLevelsInfo().Count);

		// Diners is set to 99 first, so reading 10 afterwards proves the unreadable file reset the
		// values instead of leaving them.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameInfo.dat"), "not a save");
		globals.Diners = 99;
		globals.LoadData();
		Assert.Equal(10, globals.Diners);
		Assert.Equal((1, 1, 1), (globals.level, globals.sublevel, globals.numExecucions));
	}

	[Fact]
	public void CatalogueQueries() {
		controlGlobal globals = Nou();
		Assert.Equal(3, globals.LastLevel());
		Assert.Equal("Fan", globals.getLevelName(2));
		Assert.Equal("nivell3", globals.getBadgeFilename(3));
		Assert.Equal(4, globals.getNumSubLevels(1));
		Assert.Equal(4, globals.getUnlockLevelLimit(3));
		Assert.Equal("rewardedVideo", globals.getZoneID());
	}

	[Fact]
	public void LevelsUnlockAtTheirThreshold() {
		controlGlobal globals = Nou();
		globals.levelsSuperats.AddRange(new[] { 101, 102 });
		Assert.False(globals.isLevelUnlocked(1));
		List<controlGlobal.LevelItem> nivells = globals.getLevelsInfo();
		Assert.Equal(new[] { false, false, true }, nivells.ConvertAll(n => n.isLocked));
		// unlockLimit holds what is still needed, not the threshold: level 3 needs 4 solved and 2
		// are, so 4 − 2 = 2.
		Assert.Equal(2, nivells[2].unlockLimit);
		Assert.True(globals.isLevelUnlocked(2));
		Assert.False(globals.isLevelUnlocked(3));
		Assert.Equal(2, globals.LastUnlockedLevel);
		// LevelUnlocked reports a level only while the solved count equals its threshold: 2 with
		// two solved, 0 once a third is added.
		Assert.Equal(2, globals.LevelUnlocked());

		globals.levelsSuperats.Add(103);
		Assert.Equal(0, globals.LevelUnlocked());
	}

	[Fact]
	public void ProgressCountsEachLevelsOwnHundreds() {
		controlGlobal globals = Nou();
		globals.levelsSuperats.AddRange(new[] { 305, 210, 101, 203, 200, 300 });
		// Of 210, 203 and 200, only two are expected to count toward level 2.
		Assert.Equal(2, globals.getNumSubLevelsSuperats(2));
		Assert.True(globals.isSublevelSuperat(203));
		Assert.False(globals.isSublevelSuperat(204));

		globals.level = 3;
		Assert.False(globals.LevelCompleted());
		globals.levelsSuperats.AddRange(new[] { 102, 103, 104 });
		globals.level = 1;
		Assert.True(globals.LevelCompleted());
	}
}
