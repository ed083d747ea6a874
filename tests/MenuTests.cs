using UnityEngine;
using Xunit;

public class MenuTests : Game {
	static bool InMenu () {
		return Application.loadedLevel == LevelManager.MAIN_MENU_1 || Application.loadedLevel == LevelManager.MAIN_MENU_2;
	}

	[Fact]
	public void G1_ModeChoiceGoesThroughItsLoadingSceneAndKeepsTheFirstLevelManager () {
		Load (LevelManager.SELECTION_MODE_SCENE);
		LevelManager first = Find<LevelManager> ();
		string log = Output (() => {
			Find<InitialGUIButton> ().selectGameMode (3);
			RunUntil (InMenu, 1);
		});
		Assert.Contains ("[scene 1 Loading]", log);
		Assert.True (InMenu ());
		Assert.Equal (LevelManager.TYPE_GAMEPAD, first.getTypeGame ());
		Assert.Equal (Application.loadedLevel, first.getLoadedMainMenu ());

		Load (LevelManager.SELECTION_MODE_SCENE);
		Assert.True (first);
		Assert.Same (first, Find<LevelManager> ());
		Find<InitialGUIButton> ().selectGameMode (2);
		Assert.Equal (LevelManager.TYPE_SENSORS, first.getTypeGame ());
		log = Output (() => {
			Find<InitialGUIButton> ().selectGameMode (1);
			RunUntil (InMenu, 1);
		});
		Assert.Contains ("[scene 2 LoadingVR]", log);
		Assert.Equal (LevelManager.TYPE_CARDBOARD, first.getTypeGame ());
	}
}
