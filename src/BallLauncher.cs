using UnityEngine;

/// <summary>
/// Launches the rally ball on a ballistic arc to a target that alternates between the player's side
/// and the character's side on every call.
/// </summary>
public class BallLauncher : MonoBehaviour {

	public Rigidbody ball;
	public Transform target;
	
	public Vector3 npcGravityRange;
	public Vector3 playerGravityRange;
	
	//for debugging purpose
	public bool debugPath;
	public TennisGameManager tennisGameManager;
	
	private string hitBy;

	// Max height of the ball above its launch point
	public float h = 25;
	
	//gravity scale factor
	public float gravity = -18;
	
	//bool to check whether the ball is hit to npc or player
	public bool TowardMom = true;
	void Start () {
		ball.useGravity = false;
	}

	//Launch Ball method, after checking whether ball is hit to npc or player
	public void Launch(string name = "") {
		//checking whether hit by player or npc
		hitBy = name;
		GetBallPosition ();
		// Sets the global physics gravity, so every other rigidbody in the scene falls with this
		// value too.
		Physics.gravity = Vector3.up  * gravity;
		
		//setting use gravity to true and setting initial velocity of ball
		ball.useGravity = true;
		// Gravity must be set first because the launch velocity is derived from the current
		// gravity and h.
		ball.velocity = CalculateLaunchData().initialVelocity;
		SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.TennisHitSound);
	}

	//calculating shooting profile
	
	LaunchData CalculateLaunchData() {

		float displacementY = target.position.y - ball.position.y;
		Vector3 displacementXZ = new Vector3 (target.position.x - ball.position.x, 0, target.position.z - ball.position.z);
		
		//Calculate total time using second equation of motion and adding it y time(up and down) and y time(down from max height)
		
		float time = Mathf.Sqrt (-2 * h / gravity) + Mathf.Sqrt (2 * (displacementY - h) / gravity);
		
		//Velocity throughout y direction after leaving bat
		Vector3 velocityY = Vector3.up * Mathf.Sqrt (-2 * gravity * h);
		
		//Velocity throughout x and z direction
		Vector3 velocityXZ = displacementXZ / time;
		// Negative gravity makes the sign factor +1, so the vertical component points up.
		return new LaunchData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
	}
	
	//drawing the predicted ball path for debugging
	void DrawPath() {

		LaunchData launchData = CalculateLaunchData ();
		//start point of the path
		Vector3 previousDrawPoint = ball.position;
		
		int resolution = 30;
		for (int i = 1; i <= resolution; i++) {
			//time along the flight for this point
			float simulationTime = i / (float)resolution * launchData.timeToTarget;
			
			//displacement from the initial velocity
			Vector3 displacementXZ = launchData.initialVelocity * simulationTime;
			
			//displacement caused by gravity
			Vector3 displacementY = Vector3.up * gravity *  simulationTime * simulationTime / 2f;

			//3dimensional position of point 2
			Vector3 drawPoint = ball.position + displacementXZ + displacementY;
			
			//drawing debug path
			Debug.DrawLine (previousDrawPoint,drawPoint,Color.green);
			
			previousDrawPoint = drawPoint;
		}
	}
	
	/// <summary>
	/// Picks gravity, peak height and landing point for the next shot and flips TowardMom, so
	/// consecutive calls alternate sides.
	/// </summary>
	void GetBallPosition() {
		
		if (TowardMom) {

			//setting true to false so that next iteration position is set player position
			TowardMom = false;
			getGravityPlayer();
			Vector3 temp = new Vector3 (0, 0, ZRange.y);
			
			//generate random x position
			temp.x = Random.Range(-1,2)*2 + 81;
			
			if (gravity != playerGravityRange.x ) {
				temp.x = Random.Range(-1,2)*2 + 81;
				// Keeps the new landing x different from the character's current x.
				if(tennisGameManager.NPC_Controller.targetX == 81){
					
					while(temp.x == tennisGameManager.NPC_Controller.targetX){
						temp.x = Random.Range(-1,2)*2 + 81;
					}
				}else if(tennisGameManager.NPC_Controller.targetX == XRange.x){
					
					temp.x = XRange.y;
				}else{
					temp.x = XRange.x;
				}
				
				//setting height for gravity case 1
				h = heightRange.x;
			} else {
				
				//setting height for gravity case 2,3
				h = Random.Range (heightRange.x, heightRange.y);
			}
			
			// Turns h from an absolute height into a height above the ball's launch point.
			h -= ball.transform.position.y;
			target.transform.position = temp;
			tennisGameManager.NPC_Controller.targetX = temp.x;
			
		} 
		
		else {

			//setting false to true so that next iteration position is set npc position
			TowardMom = true;
			getGravityNpc();
			if(gravity != npcGravityRange.x){
				
				//setting height for gravity case 1
				h = heightRange.x;
			}else{
				
				//setting height for gravity case 2,3
				h = Random.Range (heightRange.x, heightRange.y);
			}
			
			Vector3 temp = new Vector3 (0, 0, ZRange.x);
			temp.x = Random.Range(-1,2)*2 + 81;
			target.transform.position = temp;
			
			h -= ball.transform.position.y;
			tennisGameManager.Player_Controller.targetX = temp.x;
		}
	}

	//based on probability,getting gravity for player
	void getGravityPlayer(){
		// Values 0 to 6 (7 of 15) give x, 7 to 11 (5 of 15) give y, and 12 to 14 (3 of 15) give z.
		int rand = Random.Range (0, 15);
		
		if (rand <= 6){
			gravity = playerGravityRange.x;
			
		} 
		else if (rand <= 11){
			
			gravity = playerGravityRange.y;
		} 
		
		else{
			
			gravity = playerGravityRange.z;
		}
	}

	//based on probability,getting gravity for npc
	void getGravityNpc(){
		int rand = Random.Range (0, 15);
		// Values 0 to 8 (9 of 15) give x, 9 to 13 (5 of 15) give y, and 14 (1 of 15) gives z.
		if (rand <= 8){
			gravity = npcGravityRange.x;
		} 
		else if (rand <= 13) {
			gravity = npcGravityRange.y;
		} 
		else{
			gravity = npcGravityRange.z;
		}
	}

	struct LaunchData {
		//velocity of ball throughout x,y and z direction
		public readonly Vector3 initialVelocity;
		//total time taken by ball
		public readonly float timeToTarget;

		//initializing initialVelocity and timeToTarget

		public LaunchData(Vector3 initialVelocity,float timeToTarget) {
			this.initialVelocity = initialVelocity;
			this.timeToTarget = timeToTarget;
		}
	}
	/// <summary>
	/// x is the character's landing z and y is the player's landing z.
	/// </summary>
	private Vector2 ZRange = new Vector2(-61.5f, -49.5f);
	private Vector2 XRange = new Vector2(79, 83);
	private Vector2 heightRange = new Vector2(1.8f, 2.5f);
}
