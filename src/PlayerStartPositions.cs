/*
 * In levels other than 0, 1 and 2, picks a random index into Pos at start; the integer
 * Random.Range excludes Pos.Length.
 */
using UnityEngine;

public class PlayerStartPositions : MonoBehaviour
{
    public Transform[] Pos;
    int value;
    void Start()
    {
        if (Constants.selectedLevel != 0 && Constants.selectedLevel != 1 && Constants.selectedLevel != 2)
        {
            value = Random.Range(0, Pos.Length);
        }
        else if (Constants.selectedLevel == 2)
        {

        }
    }
}
