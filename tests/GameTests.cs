/*
 * Drives the game through the same typed commands Engine.Run reads and checks the drawn lines,
 * script state and object positions. The constructor resets the static engine and builds the main
 * menu, so every test starts there. Each command runs one frame, or as many as wait names, plus
 * one more; a click, key or slide is seen only in the first of them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine is static, so these run one at a time.
public class GameTests {
	public GameTests() {
		Program.Register();
		Engine.quit = false;
		// Axes and mouse buttons stay set between commands and tests, so they are cleared here.
		Do("axis Vertical 0", "mouse 0 0");
		Application.LoadLevel("mainmenu");
		Engine.Frame();
	}

	static void Do(params string[] commands) {
		foreach (string c in commands) { Engine.Command(c); }
	}

	static bool Drawn(string line) { return Engine.lines.Contains(line); }
	static T Find<T>() { return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

	/// <summary>
	/// Counts root blocks standing at one x, z spot, to check that a spot holds a single block.
	/// </summary>
	static int Blocks(float x, float z) {
		return Engine.objects.Count(o => o.transform.parent == null && o.name.EndsWith("Block") && o.transform.position.x == x && o.transform.position.z == z);
	}

	[Fact]
	public void MainMenuShowsAuthorPlaysAndQuits() {
		Do("click Об авторе");
		Assert.Contains(Engine.lines, l => l.EndsWith("Версия сборки: 1.0"));
		Do("click Назад", "click Выход");
		Assert.True(Engine.quit);
		Do("click Играть");
		Assert.True(Drawn("Box: Time: 1:59") && Drawn("Label: Points: 10"));
	}

	[Fact]
	public void VideoOptionsSaveResolutionAndWindow() {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Do("click Опции", "click Видео", "slide 4", "toggle", "click Сохранить");
		Assert.Equal((1600, 900), (Screen.width, Screen.height));
		Assert.Contains("Screen: 1600x900 fullscreen False", output.ToString());
	}

	[Fact]
	public void AudioOptionsSetVolume() {
		Do("click Опции", "click Аудио", "slide 0.3");
		Assert.Equal(0.3f, AudioListener.volume);
		Assert.True(Drawn("Label: 30%"));
	}

	[Fact]
	public void WalkingIntoNewBlocksGrowsTheMazeAndScores() {
		Do("click Играть", "axis Vertical 1", "wait 45");
		Assert.True(GameObject.FindGameObjectWithTag("Player").transform.position.z > 5);
		Assert.Equal(20, Find<Global>().Points);
		Assert.Equal(8, Engine.objects.Count(o => o.transform.parent == null && o.name.EndsWith("Block")));
		Assert.Equal(1, Blocks(0, 0));
		Assert.Equal(1, Blocks(0, 20));
		Do("axis Vertical -1", "wait 45");
		Assert.Equal(20, Find<Global>().Points);
	}

	[Fact]
	public void BonusBlockAddsTime() {
		Do("click Играть");
		// Marks the generation whose trigger lies at z 10 as a bonus before the player walks
		// there.
		Engine.objects.Select(o => o.GetComponent<generation>()).First(g => g != null && g.transform.position.z == 10).bonus = true;
		Do("axis Vertical 1", "wait 45");
		Assert.True(Drawn("Box: Time: 2:29"));
	}

	[Fact]
	public void ClockCountsDownPausesAndEndsTheGame() {
		// Clicking Играть builds the level in its second frame, so 52 updates of 0.02 s take the
		// clock from 2:00 to 1:58.96.
		Do("click Играть", "wait 50");
		Global glob = Find<Global>();
		Assert.True(Drawn("Box: Time: 1:58"));
		Do("key Escape");
		float paused = glob.gameTime;
		Do("wait 50");
		// While paused, Global sets timeScale 0, so deltaTime and the clock's step are 0.
		Assert.Equal(paused, glob.gameTime);
		Assert.True(Drawn("Box: Пауза"));
		Do("click Настройки");
		Assert.True(Drawn("Button: Видео"));
		Do("click Назад", "click Продолжить", "wait 10");
		Assert.True(glob.gameTime < paused);
		// 6101 frames are 122 s of game time, more than the clock has left.
		Do("wait 6100");
		Assert.True(glob.gameOver && Drawn("Box: Время вышло!") && Drawn("Box: Time: 0:0"));
		Do("key Escape");
		Assert.False(Drawn("Box: Пауза"));
		Do("click Выход");
		Assert.True(Drawn("Button: Играть"));
		Do("click Играть", "key Escape", "click Выход");
		Assert.True(Drawn("Button: Играть"));
	}

	[Fact]
	public void FlashlightShinesWhileHeld() {
		Do("click Играть", "mouse 0 1");
		Assert.Equal(11, Find<Light>().range);
		Do("mouse 0 0");
		Assert.Equal(0, Find<Light>().range);
	}

	[Fact]
	public void FinishShowsTimeAndStopsTheClock() {
		Do("click Играть", "axis Vertical 1", "wait 220");
		Global glob = Find<Global>();
		float time = glob.gameTime;
		// The cast cuts the seconds to whole ones, e.g. 37.9 shows as 37.
		Assert.True(Drawn("Box: FIN!") && Drawn("Label: Ваше время: " + glob.timeMin + ":" + (int)time));
		Do("wait 10");
		Assert.Equal(time, glob.gameTime);
		Do("click Выход");
		Assert.True(Drawn("Button: Играть"));
	}
}
