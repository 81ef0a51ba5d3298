using UnityEngine;

public class CubeSelect : MonoBehaviour {

	// Déclaration
	GameObject cube = null;

	// Référencement events
	void OnEnable(){
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}

	// Unregister all events
	void OnDestroy(){
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}

	void Start(){
		cube = null;
	}
	
	// Selec cube in simple tap
	void On_SimpleTap(Gesture gesture){

		// Check if the finger is over a cube
		if (gesture.pickedObject != null && gesture.pickedObject.name == "Cube"){
			
			// The previous cube is recoloured before the reference moves, otherwise it would stay
			// red.
			ResteColor(); // reste the last cube selected
			
			cube = gesture.pickedObject; // change cube selected
			cube.GetComponent<Renderer>().material.color = Color.red;
		}
	}

	// reset the last cube selected
	void ResteColor(){
		if (cube != null){
			// A deselected cube always gets this fixed colour, not whatever colour it had before.
			cube.GetComponent<Renderer>().material.color = new Color(  0.23529412f,0.56078434f,0.7882353f);
		}
	}
}
