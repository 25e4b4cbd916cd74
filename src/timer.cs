using UnityEngine;

/// <summary>
/// The level's clock. GamePlay sets timeLeft when the level loads; this counts it down while the game runs
/// and ends the level when it runs out.
/// </summary>
public class timer : MonoBehaviour
{
    public static int currentLevel;
    public static float timeLeft;
    private GamePlay gamePlay;

    void Start()
    {
        gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
    }

    void Update()
    {
        // Time.deltaTime is 0 while the game is paused, so the clock stands still then.
        if (GamePlay.GameStart)
        {
            timeLeft -= Time.deltaTime;
            // Timeup clears GameStart, so it is called once.
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                gamePlay.Timeup();
            }
        }
    }
}
