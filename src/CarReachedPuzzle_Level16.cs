/*
 * When the object named "PlayerCar" enters this 2D trigger, the car is marked as arrived and
 * stopped, one of two clips plays, and completion is reported six seconds later.
 */
using UnityEngine;

public class CarReachedPuzzle_Level16 : MonoBehaviour
{

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.name == "PlayerCar")
		{
			other.GetComponent<MoveCarPuzzle_Level16>().isReached = true;
			other.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			// An even restart count plays the difficult clip and an odd one plays the easy clip.
			if(UserPrefs.restartedCarPuzzle%2 == 0)
			{
				FindObjectOfType<Level16_Parking>().difficult.Play();
			}
			else
			{
				FindObjectOfType<Level16_Parking>().easy.Play();
			}
			Invoke("PuzzleCompleted",6);
		}
	}
    private void PuzzleCompleted()
    {
        FindObjectOfType<Level16_Parking>().PuzzleCompleted();
    }
}
