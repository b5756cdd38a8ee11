/*
 * Once any collider enters this trigger, shows a finish panel with the time kept in Global and a
 * button back to the main menu.
 */
using UnityEngine;

public class finish : MonoBehaviour {
	public bool fin;
	public GameObject GO;
	public Global glob;
	public GameObject player;
	public userGUI time;
	public int timeH;
	public int timeM;
	public int timeS;
	
	void Start() {
	GO = GameObject.FindGameObjectWithTag("Global");
	glob = GO.GetComponent<Global>();
	player = GameObject.FindGameObjectWithTag("Player");
	time = player.GetComponent<userGUI>();
	}
	void OnTriggerEnter() {
		fin = true;
	}
	void OnGUI () {
		if (fin) {
		// This is set on every GUI call, so pause stays on for as long as the panel shows.
		glob.pause = true;
		GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200),"FIN!");
		// gameTime is truncated and not padded, so timeMin 3 and gameTime 7.9 show as 3:7.
		GUI.Label(new Rect(Screen.width / 2 - 80, Screen.height / 2 - 20, 160, 40),"Ваше время: " + glob.timeMin + ":" + (int)glob.gameTime);
		if (GUI.Button(new Rect(Screen.width / 2 - 70,Screen.height /2 + 50,140,40), "Выход")) {
		Application.LoadLevel("mainmenu");
		}
	}
	}
}
