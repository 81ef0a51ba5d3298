using UnityEngine;

/// <summary>
/// Parking: reaching the car opens a slide puzzle to free it, in a difficult or an easy layout
/// (even or odd UserPrefs.restartedCarPuzzle). Solving it hands control back to drive out, and the
/// car reaching the parking end point completes the task.
/// </summary>
public class Level16_Parking : MonoBehaviour
{
    /// <summary>
    /// Played by CarReachedPuzzle_Level16 when the puzzle car gets out, on the layout in use.
    /// </summary>
    public ParticleSystem difficult;
    public ParticleSystem easy;

    /// <summary>
    /// The two puzzle boards, hidden until the player reaches the car.
    /// </summary>
    public GameObject difficultPuzzle;
    public GameObject easyPuzzle;

    /// <summary>
    /// Swipe hints. The vertical one shows with the puzzle; MoveCarPuzzle_Level16 shows the
    /// horizontal one after the first vertical move, and hides every hint on the next press.
    /// </summary>
    public GameObject DiffSwipeTutHorizontal;
    public GameObject DiffSwipeTutVertical;
    public GameObject EasySwipeTutHorizontal;
    public GameObject EasySwipeTutVertical;

    /// <summary>
    /// Set once the horizontal hint has been shown, so it shows only once.
    /// </summary>
    public bool horizontalTut;

    bool puzzleStarted;
    bool puzzleDone;
    bool ended;

    void Start()
    {
        horizontalTut = false;
        HideBoards();
    }

    void HideBoards()
    {
        difficultPuzzle.SetActive(false);
        easyPuzzle.SetActive(false);
        DiffSwipeTutHorizontal.SetActive(false);
        DiffSwipeTutVertical.SetActive(false);
        EasySwipeTutHorizontal.SetActive(false);
        EasySwipeTutVertical.SetActive(false);
    }

    bool IsDifficult()
    {
        return UserPrefs.restartedCarPuzzle % 2 == 0;
    }

    /// <summary>
    /// Called when the player runs into the "Cube" end point by the car.
    /// </summary>
    public void OnPlayerReached()
    {
        if (puzzleStarted)
        {
            return;
        }

        puzzleStarted = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        if (IsDifficult())
        {
            difficultPuzzle.SetActive(true);
            DiffSwipeTutVertical.SetActive(true);
        }
        else
        {
            easyPuzzle.SetActive(true);
            EasySwipeTutVertical.SetActive(true);
        }
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    /// <summary>
    /// Called 6 s after the puzzle car got out: the boards close and the player may drive out.
    /// </summary>
    public void PuzzleCompleted()
    {
        if (!puzzleStarted || puzzleDone)
        {
            return;
        }

        puzzleDone = true;
        HideBoards();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    /// <summary>
    /// Called when "player_car" reaches the parking end point.
    /// </summary>
    public void EndTask()
    {
        if (ended)
        {
            return;
        }

        ended = true;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
