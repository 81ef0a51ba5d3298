using UnityEngine;

/// <summary>
/// Restoring the electricity: using the board opens the connection mini-game (its
/// PipeTaskCompletion reports the result), and the result completes the task as won or lost.
/// </summary>
public class Level15_Electricity : MonoBehaviour
{
    /// <summary>
    /// The mini-game when the board is in the scene; it turns itself off when it ends. Left unset
    /// when trigger_arrow brings the board (Games/NewElectricity) after opening the main supply.
    /// </summary>
    public GameObject MiniGame;

    bool boardOpened;

    /// <summary>
    /// Called on every Use while this task is present; only the first opens the board.
    /// </summary>
    public void OnBoardOpened()
    {
        if (boardOpened)
        {
            return;
        }

        boardOpened = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        // The player stays busy until EndTaskWon or EndTaskLost clears it.
        if (MiniGame)
        {
            MiniGame.SetActive(true);
        }
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    public void EndTaskWon()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    public void EndTaskLost()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }
}
