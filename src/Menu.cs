using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Menu : MonoBehaviour {

public Text soundButtonText;
public Text graphicsButtonText;

// The main screen comes back when a run ends and the in-game (pause) screen goes.
public void MainScreenShow () {
	Globals.menuScreen.SetActive(true);
	Globals.gameMenuScreen.SetActive(false);
}

public void ChangeSettingButtonsState () {
	soundButtonText.text = "SOUND " + (Sys.IntToBool(Globals.sound) ? "ON" : "OFF");
	graphicsButtonText.text = "GRAPHICS " + (Sys.IntToBool(Globals.graphics) ? "ON" : "OFF");
}
}
