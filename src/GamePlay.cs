using UnityEngine;

/// <summary>
/// Level UI: shows the game-over and level-complete panels, pauses the game and saves the next level
/// that the main menu unlocks.
/// </summary>
public class GamePlay : MonoBehaviour
{
	public int EnemyesCount;
	public int EnemyesDead = 0;

	public void GameOverFunction ()
	{
		GameObject.Find("GameOverPanel").GetComponent<UIPanel>().alpha = 1f;
		Time.timeScale = 0f;
	}

	public void EnemyesDeadIncrement ()
	{
		EnemyesDead++;
		if(EnemyesDead == EnemyesCount)
		{
			GameObject.Find("LevelCompletePanel").GetComponent<UIPanel>().alpha = 1f;
			Time.timeScale = 0f;
			// Level N unlocks level N + 1; there are ten levels, and progress is never lowered.
			int next = Application.loadedLevel + 1;
			if(next > 10)
				next = 10;
			if(PlayerPrefs.GetInt("NightLevels") < next)
				PlayerPrefs.SetInt("NightLevels", next);
		}
	}
}
