/*
 * Loads the scene named by the argument through Application.LoadLevel, replacing the current one.
 */
using UnityEngine;

public class LoadExamples : MonoBehaviour {
	
	public void LoadExample(string level){
		Application.LoadLevel(level);
	}

}
