/*
 * Counts the game clock down each frame as minutes plus seconds, stops time while paused or over,
 * and shows a time-up box whose button loads the main menu.
 */
using UnityEngine;

public class Global : MonoBehaviour {
	public bool pause;
	public bool gameOver;
	public int timeMin;
	public float gameTime;
	public int Points;
	public int plusPoint;
	public float plusMinute;

	void Update() {
		if (pause || gameOver) {Time.timeScale = 0;}
		else {Time.timeScale = 1;}
		gameTime -= Time.deltaTime;
		// Carries whole minutes up: 75 seconds becomes one more minute and 15.
		while (gameTime >= 60) {
			timeMin++;
			gameTime -= 60;
		}
		if (gameTime < 0) {
			if (timeMin > 0) {timeMin--; gameTime += 60;}
			else {gameTime = 0; gameOver = true;}
		}
	}

	void OnGUI() {
		if (gameOver) {
		GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200),"Время вышло!");
		if (GUI.Button(new Rect(Screen.width / 2 - 70,Screen.height /2 + 50,140,40), "Выход")) {
		Application.LoadLevel("mainmenu");
		}
		}
	}
}
