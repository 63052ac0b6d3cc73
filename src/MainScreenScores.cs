/*
 * Fills the main screen's best and last score texts from Globals, with digits grouped in threes by
 * Sys.NormalizeTextScore.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MainScreenScores : MonoBehaviour {

public Text bestScoreText;
public Text lastScoreText;

public void UpdateMainScreenScores () {
	bestScoreText.text = Sys.NormalizeTextScore(Globals.bestScore.ToString());
	lastScoreText.text = Sys.NormalizeTextScore(Globals.score.ToString());
}
}
