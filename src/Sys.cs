using UnityEngine;

// Shared helpers for scores and settings
public static class Sys {

	// Groups the digits in threes from the right: "1234567" gives "1 234 567".
	public static string NormalizeTextScore(string score){
		var text = "";
		for(var i = 0; i < score.Length; i++){
			if(i > 0 && (score.Length - i) % 3 == 0)
				text += " ";
			text += score[i];
		}
		return text;
	}

	public static int BoolToInt(bool value){
		return value ? 1 : 0;
	}

	public static bool IntToBool(int value){
		return value != 0;
	}

	public static int RandomSign(){
		return Random.value > 0.5f ? 1 : -1;
	}

	public static void SaveScore(){
		if(Globals.score > Globals.bestScore){
			Globals.bestScore = Globals.score;
			PlayerPrefs.SetInt("BestScore", Globals.bestScore);
		}
	}

	public static void SetSettingSound(bool state){
		Globals.sound = BoolToInt(state);
		AudioListener.volume = Globals.sound;
	}

	// Hidden objects stay out of the scene; EnvController stops filling a hidden layer.
	public static void SetSettingGfx(bool state){
		Globals.graphics = BoolToInt(state);
		foreach(var obj in Globals.data.quality.objects)
			obj.SetActive(state);
	}
}
