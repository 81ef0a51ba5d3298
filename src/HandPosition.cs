/*
 * Handles how the player character picks up, holds and drops scene items. Update turns the body
 * toward InteractionManager's ToPickUp or ToUse target while lookRotate is set. PickAnimate then
 * copies ToPickUp into itemToBePicked (and its PickableItemStats into pis) and starts a pick or
 * drop animation. PickInHand later reparents or releases that same item and notifies whichever
 * level scripts exist in the scene, so PickAnimate must run first. The remaining handlers
 * (SetPicked, SetPosition, WaterThrow, OnStick and others) have no caller here; SetPicked is an
 * animation-event handler. OnAnimatorIK separately pulls the right hand to target while isActive
 * is set.
 */
using UnityEngine;

public class HandPosition : MonoBehaviour
{
	/// <summary>
	/// Cached in Start; every method except OnAnimatorIK's first check uses it without a null test,
	/// so Start must have run first.
	/// </summary>
	protected Animator animator;

	/// <summary>
	/// Gates the right-hand IK in OnAnimatorIK together with a non-null target.
	/// </summary>
	public bool isActive;

	public Transform target;
	public Transform Hand;
	/// <summary>
	/// Parent for held items on most pick paths; the item's local pose is then set relative to this
	/// bone.
	/// </summary>
	public Transform RightHand;
	/// <summary>
	/// Used only by the Purchasing branch of PickInHand, either directly or through its first
	/// child.
	/// </summary>
	public Transform LeftHand;

	[HideInInspector]
	public bool lookRotate;
	[HideInInspector]
	public bool basketInHand;
	[HideInInspector]
	public bool Grabed;
	[HideInInspector]
	public GameObject Trash;
	public Camera HandCamera;
	/// <summary>
	/// Snapshot of ToPickUp taken in PickAnimate; PickInHand works on this copy rather than
	/// re-reading ToPickUp, and nulls it after a drop.
	/// </summary>
	public GameObject itemToBePicked;
	[HideInInspector]
	public IkPickUpObjectStats ikp;
	/// <summary>
	/// Set only for PickableItem-tagged objects and reset to null only after a drop; while
	/// non-null, PickInHand takes the PickableItem branch.
	/// </summary>
	PickableItemStats pis=null;
	GrabObjectWithIK grabWithIK;
	/// <summary>
	/// Two-phase flag for WaterThrow: false means the next call starts the throw, true means it
	/// finishes it.
	/// </summary>
	bool waterThrowen;
	/// <summary>
	/// Remembers that this component raised the right-hand weights, so they are put back to 0 once
	/// rather than every frame.
	/// </summary>
	bool ikOn;

	/// <summary>
	/// Multiplies deltaTime to give the Lerp fraction in Update; with 1 and a 0.02 s frame, each
	/// frame closes 2% of the remaining turn.
	/// </summary>
	public float rotationSmoothing=1;


	public delegate void OnPickItem(string name);
	/// <summary>
	/// Static, so listeners subscribe without a reference to this instance; raised with the item's
	/// name each time an item goes into the hand, and null-checked because there may be no
	/// listeners.
	/// </summary>
	public static event OnPickItem onPickItem;

	void Start ()
	{
		// Both components are looked up once here; grabWithIK is needed only for IkPick and IkDrop
		// items.
		animator = GetComponent<Animator>();
		grabWithIK = GetComponent<GrabObjectWithIK> ();
	}

	void OnAnimatorIK ()
	{
		// The right-hand IK goal is applied only while isActive is set and a target exists;
		// otherwise the weights it set go back to 0 (once, leaving CharacterIK's goal alone) and the
		// animation drives the hand.
		if (animator && isActive) {

			// With no target the method falls through to the reset below, even while isActive is
			// true.
			if (target != null) {
				
				//Weight of the right hand target
				animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
				animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);

				//position of the right hand target
				animator.SetIKPosition (AvatarIKGoal.RightHand, target.position);

				//rotation of the right hand target
				animator.SetIKRotation (AvatarIKGoal.RightHand, target.rotation);
				// The return skips the reset, so the weights stay at 1 for as long as this branch
				// runs each IK pass.
				ikOn = true;
				return;
			}
		}
		if (ikOn) {
			ikOn = false;
			animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 0);
			animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 0);
		}
	}

	void Update(){
		// ToPickUp and ToUse are handled one after the other in the same frame, so if both are
		// set, the ToUse turn is applied last.
		if (lookRotate) {
			if (GetComponent<InteractionManager> ().ToPickUp != null) {
				if (GetComponent<InteractionManager> ().ToPickUp.CompareTag ("PickableItem")) {

					PickableItemStats item=GetComponent<InteractionManager> ().ToPickUp.GetComponent<PickableItemStats> ();


					Vector3 lookTarget;
					// For an item already held, the character faces the ground position where the
					// drop will put it, not the item in its own hand.
					if (item.isPicked){
						lookTarget=item.groundPosition;
					}
					else{
						lookTarget = GetComponent<InteractionManager> ().ToPickUp.transform.position;
					}

					Vector3 direction = lookTarget - transform.position;

					Quaternion lookRotation = Quaternion.LookRotation (direction);

					// Lerp toward the look rotation gives an easing turn: with deltaTime 0.02 and
					// smoothing 1, each frame covers 2% of the remaining angle, so it slows as it
					// closes in.
					transform.rotation = Quaternion.Lerp (transform.rotation, lookRotation, Time.deltaTime * rotationSmoothing);

					// Keeps only yaw, so a target above or below the character cannot tilt the
					// body.
					transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);

				} else if (GetComponent<InteractionManager> ().ToPickUp.CompareTag ("IkPick") || GetComponent<InteractionManager> ().ToPickUp.CompareTag ("IkDrop")) {
				} else {
					// All other tags turn at a fixed rate instead: RotateTowards allows 2 radians
					// per second, for example 0.04 rad (about 2.3°) at a 0.02 s frame. The
					// magnitude delta of 0 keeps the forward vector's length.
					Vector3 desiredRotation = GetComponent<InteractionManager> ().ToPickUp.transform.position - transform.position;
					Vector3 lookDir = Vector3.RotateTowards (transform.forward, desiredRotation, 2.0f * Time.deltaTime, 0F);
					transform.rotation = Quaternion.LookRotation (lookDir);
				}
			}

			// Same fixed-rate turn, toward the object to be used.
			if (GetComponent<InteractionManager> ().ToUse != null) {

				Vector3 desiredRotation2 = GetComponent<InteractionManager> ().ToUse.transform.position - transform.position;
				Vector3 lookDir2 = Vector3.RotateTowards (transform.forward, desiredRotation2, 2.0f * Time.deltaTime, 0F);
				transform.rotation = Quaternion.LookRotation (lookDir2);
			}
		}
	}

	public void SetIKOn()
	{
	}

	public void SetIkOff()
	{
	}

	//Setting Animation through animation key
	void SetAnimation(AnimationType at,string Key,float value=0){
		// Maps the single float argument onto the parameter type. Int rounds with
		// Mathf.RoundToInt, so 2.5 gives 2 and 3.5 gives 4 (ties to even). Bool is false only for
		// exactly 0, so -1 gives true. Trigger ignores the value, which is why it defaults to 0.
		switch (at) {
		case AnimationType.Float:
			animator.SetFloat (Key, value);
			break;
		case AnimationType.Int:
			int val=Mathf.RoundToInt(value);
			animator.SetInteger (Key, val);
			break;
		case AnimationType.Bool:
			bool boolVal=false;
			if (value == 0)	boolVal = false;
			else boolVal = true;
			animator.SetBool(Key,boolVal);

			break;
		case AnimationType.Trigger:
			animator.SetTrigger (Key);
			break;
		}


	}

	public void PickAnimate(){
		// Stays true until the end of PickInHand, which clears it on every path.
		GetComponent<InteractionManager> ().isBussyinPicking = true;
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton,false);

		// While a pickup item is held the character does not auto-turn toward the drop place.
		if(!Grabed)		lookRotate = true;

		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk,false);


		// Switches off the target's own BoxColliders; nothing in this class turns them back on.
		SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, false);


		// Captured before the animation plays, because PickInHand runs later from the animation.
		itemToBePicked = GetComponent<InteractionManager> ().ToPickUp;

		if (itemToBePicked.CompareTag ("PickableItem")) {
			pis = itemToBePicked.GetComponent<PickableItemStats> ();

			Debug.Log ("Item :" +pis.transform.name);
			// isPicked chooses the drop animation for an item in the hand and the pick animation
			// otherwise; each uses its own type, key and value from the stats.
			if (pis.isPicked) {
				Debug.Log ("Picked");
				SetAnimation (pis.animationTypeForDropItem, pis.animationDropKeyName, pis.animationDropKeyValue);
			} else {
				Debug.Log ("Not Picked");
				SetAnimation (pis.animationTypeForPickItem, pis.animationPickKeyName, pis.animationPickKeyValue);
			}

			// Level targets are reassigned here only when no MakeCake exists in the scene.
			if (!FindObjectOfType<MakeCake> ())
				FindObjectOfType<LevelTargets> ().AssignTarget ();
		}

		// A separate if rather than else-if, but the tags are exclusive, so at most one of these
		// blocks runs per object. IK items are grabbed and released through GrabObjectWithIK
		// instead of PickInHand.
		if(itemToBePicked.CompareTag("IkPick")){

			ikp=itemToBePicked.GetComponent<IkPickUpObjectStats>();
			grabWithIK.GrabObject ();

			FindObjectOfType<LevelTargets> ().AssignTarget ();
		}
		else if(itemToBePicked.CompareTag("IkDrop")){
			grabWithIK.UnGrabObject ();
			FindObjectOfType<LevelTargets> ().AssignTarget ();
		}
		else if(itemToBePicked.CompareTag("PickupItem")){
			// A pickup item has no stats of its own: the ground pick clip lifts it and its reverse
			// puts it down; PickInHand does the move.
			animator.SetTrigger (Grabed && !basketInHand ? "PickAndHoldIteRev" : "PickAndHoldItem");
		}

			// The pick-up tutorial is hidden whatever the tag.
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide (_tutorial.PickUp, false);



	}


	//ACtion after picking item
	public void PickInHand(){
		// Completes the action started by PickAnimate. A non-null pis means a PickableItem, which
		// is dropped or picked by its isPicked flag. Otherwise a PickupItem is grabbed, dropped or
		// put into the basket. Both paths end with the sound, the hidden button and the busy flag
		// cleared.
		Debug.Log ("PickInHand");

		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, true);
		// Ends the auto-turn that PickAnimate started.
		lookRotate = false;

		if (pis != null) {

			if (pis.isPicked) {

				Debug.Log ("Drop Condition");

				// Kept because itemToBePicked is nulled further down, before the cake steps
				// compare the name.
				string itemName = itemToBePicked.transform.name;

				// An object named exactly "Remote" stays parented on drop unless a Purchasing
				// object exists, which unparents it anyway.
				if (itemToBePicked.transform.name != "Remote") {
					itemToBePicked.transform.parent = null;
				}

				if (FindObjectOfType<Purchasing> ())
					itemToBePicked.transform.parent = null;

				// An item with an enabled DropTask is put on its drop place instead.
				bool dropTask = itemToBePicked.GetComponent<DropTask> () && itemToBePicked.GetComponent<DropTask> ().enabled;
				if (dropTask) {
					itemToBePicked.GetComponent<DropTask> ().Drop ();
				} else {
					// For an unparented item, localRotation equals world rotation, so both ground
					// values are in world space.
					itemToBePicked.transform.position = pis.groundPosition;
					itemToBePicked.transform.localRotation = pis.groundRotation;
				}
				// Resetting isPicked makes the next PickAnimate on this item play the pick
				// animation. Clearing pis sends a later PickInHand to the PickupItem branch.
				pis.isPicked = false;
				itemToBePicked = null;
				pis = null;
				// In the baby-food task, every drop refreshes the pen items and advances the
				// objective.
				if (FindObjectOfType<MakeBabyFood> ()) {
					FindObjectOfType<MakeBabyFood> ().ShowItemsInPen ();
					FindObjectOfType<MakeBabyFood> ().SetAllItems ();
					SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
				}

				// Bowl, topping bottles and plate each advance a different cake step; any other
				// dropped item is added to the pan by name. DropTask.Drop does this for its items.
				if (FindObjectOfType<MakeCake> () && !dropTask) {
					if (itemName == "Deeppan_Bowl") {
						FindObjectOfType<MakeCake> ().OnOven ();
					} else if (itemName == "BLUE_bottle_toppings" || itemName == "PINK_bottle_toppings" || itemName == "YELLOW_bottle_toppings") {
						FindObjectOfType<decorate_cake> ().placeLayers (itemName);
					} else if (itemName == "cake_plate_Bowl") {
						FindObjectOfType<MakeCake> ().transform.Find ("table_decor_cake").gameObject.SetActive (false);
						FindObjectOfType<MakeCake> ().TaskEnd ();
					} else {
						FindObjectOfType<MakeCake> ().addItemsInPan (itemName);
						
					}
				}

			} else {

				// Purchasing chooses the hand by the basket flags. CheckBasket uses LeftHand,
				// CheckBasket2 uses RightHand, and otherwise the first child of LeftHand is used.
				// The pose and hidden child below then apply to all three, and isPicked is set
				// only in the first two cases.
				if (FindObjectOfType<Purchasing> ()) {
					
					if (SingletonForScripts<References>.Instance.CheckBasket) {
						itemToBePicked.transform.parent = LeftHand;
						pis.isPicked = true;

					} else if (SingletonForScripts<References>.Instance.CheckBasket2) {
						itemToBePicked.transform.parent = RightHand;
						itemToBePicked.transform.localPosition = pis.handPosition;
						itemToBePicked.transform.localRotation = pis.handRotation;
						itemToBePicked.transform.GetChild (0).gameObject.SetActive (false);
						pis.isPicked = true;

					} else itemToBePicked.transform.parent = LeftHand.transform.GetChild (0).gameObject.transform;
					itemToBePicked.transform.localPosition = pis.handPosition;
					itemToBePicked.transform.localRotation = pis.handRotation;
					itemToBePicked.transform.GetChild (0).gameObject.SetActive (false);
				} else {
					Debug.Log ("Picking");
					// The item's first child is hidden, so the item must have at least one child.
					itemToBePicked.transform.parent = RightHand;
					itemToBePicked.transform.localPosition = pis.handPosition;
					itemToBePicked.transform.localRotation = pis.handRotation;
					itemToBePicked.transform.GetChild (0).gameObject.SetActive (false);
					pis.isPicked = true;
				}

				// Raised after the item is attached, with its object name.
				if (onPickItem != null)
					onPickItem (itemToBePicked.name);

				if (FindObjectOfType<MakeCake> ()) {
					FindObjectOfType<MakeCake> ().SetDepan ();
				}

				if(FindObjectOfType<MakeBabyFood>()){
					// The objective advances when counterForItems reaches 4, or 3 when the
					// MakeBabyFood object is named "plate".
					if(FindObjectOfType<MakeBabyFood>().counterForItems==4){
						FindObjectOfType<MakeBabyFood> ().SetAllItems ();
						SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();

					}
					if(FindObjectOfType<MakeBabyFood>().transform.name=="plate" && FindObjectOfType<MakeBabyFood>().counterForItems==3){
						FindObjectOfType<MakeBabyFood> ().SetAllItems ();
						SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
					}

				}
			}
			// These task advances run after both picks and drops of PickableItems.
			if(FindObjectOfType<CleanHouse>()){
				FindObjectOfType<CleanHouse> ().SetNextItem ();
			}
			if(FindObjectOfType<Purchasing>()){
				Debug.Log ("Purchasing");
				FindObjectOfType<Purchasing> ().SetNextItem ();

			}

			if(FindObjectOfType<FindRemote>()){
				FindObjectOfType<FindRemote> ().NextItem ();
			}
			if(FindObjectOfType<GoHome>()){
				FindObjectOfType<GoHome> ().transform.Find ("CarTarget").gameObject.SetActive (true);
			}
		} else if (itemToBePicked && itemToBePicked.CompareTag ("PickupItem")) {
			// Grabed marks a pickup item in the hand; the next press at a drop place puts it down.
			// While the shopping basket is in the hand, a picked item goes into the basket instead.
			if (basketInHand) {
				// Goes under the basket's Items; Grabed is not touched, so the basket stays in the
				// hand. Named cases in PositionRotationBaseOnName come before the basket case, so
				// a named item keeps its own pose.
				itemToBePicked.transform.parent = FindObjectOfType<ShoppingBasket> ().Items.transform;
				PositionRotationBaseOnName (itemToBePicked);
				FindObjectOfType<ShoppingBasket> ().OnItemPlaced (itemToBePicked);
			} else if (!Grabed) {
				// Grab: the item is attached to RightHand with a pose chosen by its name.
				itemToBePicked.transform.parent = RightHand;
				PositionRotationBaseOnName (itemToBePicked);
				Grabed = true;
				// Grabbing the basket itself sets this, so from then on picked items go into the
				// basket.
				basketInHand = itemToBePicked.GetComponent<ShoppingBasket> () != null;
				if (onPickItem != null)
					onPickItem (itemToBePicked.name);
				if (FindObjectOfType<Level11bManager> ())
					FindObjectOfType<Level11bManager> ().ItemPicked ();
				if (FindObjectOfType<Level12aManager> ())
					FindObjectOfType<Level12aManager> ().OnBookPicked ();
				if (itemToBePicked.name == "Env_WaterCan")
					FindObjectOfType<Env_WateringCan> ().PickedWaterCan ();
			} else {
				// Drop: the item is released at whatever world pose it has in the hand; no ground
				// position is applied here.
				itemToBePicked.transform.parent = null;
				Grabed = false;
				if (itemToBePicked.GetComponent<DropTask> () && itemToBePicked.GetComponent<DropTask> ().enabled)
					itemToBePicked.GetComponent<DropTask> ().Drop ();
				if (itemToBePicked.name == "Env_WaterCan")
					FindObjectOfType<Env_WateringCan> ().WaterPlants ();
				itemToBePicked = null;
			}
		}

		// Runs on every path, including when itemToBePicked is null or has another tag.
		SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.PICKUPITEMSOUND);
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton,false);
		GetComponent<InteractionManager> ().isBussyinPicking = false;
	}

	/// <summary>
	/// Animation-event handler; with nothing in ToPickUp it does nothing.
	/// </summary>
	void SetPicked(){
		
		//Tutorial stuff
		if (GetComponent<InteractionManager> ().ToPickUp != null) {
			// Every step below depends on which components or child the current ToPickUp carries.
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp,false);
			// Transform.Find looks up a child by name; the glow child is turned off only if it
			// exists.
			if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("glow"))
				GetComponent<InteractionManager> ().ToPickUp.transform.Find ("glow").gameObject.SetActive (false);

			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ()) {
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton,false);
			}

			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<FindTask> ()) {
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<FindTask> ().Picked ();
			}

			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<PickPlate> ()) {
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<PickPlate> ().PlatePicked ();
			}

			if(GetComponent<InteractionManager>().ToPickUp.GetComponent<ThrowBall>()){
				GetComponent<InteractionManager>().ToPickUp.GetComponent<ThrowBall>().Throw();
			}
		}

		// The objective advances for any ToPickUp whose name contains none of these substrings,
		// and only when no Level11bManager exists. Contains is case-sensitive: "BookShelf" does
		// not contain "book", so it still advances.
		if (GetComponent<InteractionManager> ().ToPickUp != null
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Env_WaterCan") 
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Deco")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Plate")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("paper") 
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("spoon")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("book")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("bag")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Crisps")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("pillow")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("ball")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("banana")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Orange")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("FruitChart")
			&& !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("LunchBox")
			&& !FindObjectOfType<Level11bManager>()) {
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		}


	}



	/// <summary>
	/// Sets g's pose relative to the parent it was just given, with a fixed pose for each name; the
	/// first matching test wins. So "cake_plate_Bowl" takes the cake_plate case before the general
	/// bowl case, and "Toolbox" matches exactly before the "Tool" test. Names that match no test
	/// get a zero pose.
	/// </summary>
	void PositionRotationBaseOnName(GameObject g){

		// Reads g's parent, so g must already be parented when this is called.
		Debug.Log ("Last name :" +g.transform.parent.transform.name);
		if (g.name == "Deeppan") {
			g.transform.localPosition = new Vector3 (-0.023f, 0.059f, 0.053f);
			g.transform.localEulerAngles = new Vector3 (60.75f, 35.77f, 146.73f);
		} else if (g.name == "RABBIT") {
			g.transform.localPosition = new Vector3 (-0.025f, 0.075f, -0.098f);
			g.transform.localEulerAngles = new Vector3 (22.298f, 337.54f, 253.74f);
		} else if (g.name == "checque") {
			// With gift_shop present the cheque keeps its pose. Otherwise it is untagged, so later
			// tag checks skip it, and CAR_FOUNDED's collider and first child are switched on.
			if (GameObject.Find ("gift_shop")) {
			} else {
				g.tag = "Untagged";
				GameObject.Find ("CAR_FOUNDED").GetComponent<BoxCollider> ().enabled = true;
				GameObject.Find ("CAR_FOUNDED").transform.GetChild (0).gameObject.SetActive (true);
				g.transform.localPosition = new Vector3 (0.0109f, 0.068f, -0.036f);
				g.transform.localEulerAngles = new Vector3 (0, 90, 90);
			}
		} else if (g.name == "PlateBBQ") {
			// Picking this plate also sets FindPetFood.hasPlate and advances the objective.
			FindObjectOfType<FindPetFood> ().hasPlate = true;
			g.transform.localPosition = new Vector3 (-0.08f, 0.175f, -0.09f);
			g.transform.localEulerAngles = new Vector3 (0, -30, 0);
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		} else if (g.name == "CHICKEN") {
			g.transform.localPosition = new Vector3 (0.073f, -0.13f, -0.21f);
			g.transform.localEulerAngles = new Vector3 (340.5f, 68.75f, 44.148f);
		} else if (g.name == "Cat") {
			g.transform.localPosition = new Vector3 (0.075f, -0.1337f, -0.297f);
			g.transform.localEulerAngles = new Vector3 (22.427f, 36.947f, 21.435f);
		} else if (g.name == "Toolbox") {
			g.transform.localPosition = new Vector3 (0.152f, 0.217f, 0.092f);
			g.transform.localEulerAngles = new Vector3 (0.7915f, 274.47f, 266.7f);
		} else if (g.name == "Plant") {
			g.transform.localPosition = new Vector3 (0.077f, 0.067f, -0.359f);
			g.transform.localEulerAngles = new Vector3 (42.178f, 344.38f, 343.88f);
		} else if (g.name == "cloths") {
			g.transform.localPosition = new Vector3 (0f, 0.2f, 0.14f);
			g.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		} else if (g.name.Contains ("tyre")){
			g.transform.localPosition = new Vector3 (0f, 0.3f, 0.1f);
			g.transform.localEulerAngles = new Vector3 (34.7f, 347.56f, 84.25f);
		} else if (g.name == "Broom") {
			g.transform.localPosition = new Vector3 (0.053f, 0.029f, 0.044f);
			g.transform.localEulerAngles = new Vector3 (72.04f, 133.12f, 221.83f);
		} else if (g.name == "Bowl") {
			Debug.Log ("bowl in hand");
			g.transform.localPosition = new Vector3 (0.031f, 0.008f, 0.122f);
			g.transform.localEulerAngles = new Vector3 (1.82f, 86.06f, 22.45f);
		} else if (g.name == "fireextinguisher") {
			g.transform.localPosition = new Vector3 (-0.495f, -0.057f, 0.098f);
			g.transform.localEulerAngles = new Vector3 (-4.26f, 91f, 190.79f);
		} else if (g.name == "choco_box") {
			g.transform.localPosition = new Vector3 (-0.0967f, 0.1193f, 0.0105f);
			g.transform.localEulerAngles = new Vector3 (34.36007f, 252.7401f, 0.4299796f);
		} else if (g.name == "Kid") {
			g.transform.localPosition = new Vector3 (0.119f, 0.056f, -0.268f);
			g.transform.localEulerAngles = new Vector3 (351.6001f, 288.3f, 277f);
		} else if (g.name == "Socks") {
			g.transform.localPosition = new Vector3 (0.032f, 0f, -0.031f);
			g.transform.localEulerAngles = new Vector3 (270f, 310.151f, 0.0f);

		} else if (g.name == "shopping_basket") {
			
			g.transform.localPosition = new Vector3 (0, -0.4f, 0);
			g.transform.localEulerAngles = new Vector3 (0, 90f, 0f);
			// The basket also switches the carrying animation on.
			animator.SetBool ("BasketPicked", true);
		} else if (g.name == "DogFood") {
			g.transform.localPosition = new Vector3 (0, 0, 0);
			g.transform.localEulerAngles = new Vector3 (0f, 0f, 90f);
		} else if (g.name == "SchoolBag") {
			g.transform.localPosition = new Vector3 (-0.066f, 0.081f, -0.119f);
			g.transform.localEulerAngles = new Vector3 (38.1991f, 209.7468f, 68.66059f);
		}else if (g.name.Contains ("toppings")) {
			g.transform.localPosition = new Vector3 (0.0253607f, 0.03162325f, -0.0346443f);
			g.transform.localEulerAngles = new Vector3 (8.28306f, 332.865f, 313.6105f);
		} else if (g.name == "WaterBottle") {
			g.transform.localPosition = new Vector3 (0, 0.035f, 0);
			g.transform.localEulerAngles = new Vector3 (0f, 125f, 270f);
		} else if (basketInHand) {
			g.transform.localPosition = Vector3.zero;
			if (g.name.Contains ("nachos"))
				g.transform.localEulerAngles = new Vector3 (90, 0, 0);
			else
				g.transform.localEulerAngles = Vector3.zero;
			g.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		} else if (g.name == "Plate") {
			g.transform.localPosition = new Vector3 (-0.1f, 0, 0);
			g.transform.localEulerAngles = new Vector3 (90f, 0f, 0f);
		} else if (g.name == "Crisps_D") {
			g.transform.localPosition = new Vector3 (0.1f, -0.02f, -0.16f);
			g.transform.localRotation = Quaternion.Euler(0, 0, 0);
		} else if (g.name.Contains ("Crisps_C")) {
			g.transform.localPosition = new Vector3 (0.1f, -0.02f, 0.17f);
			g.transform.localRotation = Quaternion.Euler(0, 0, 0);
		} else if (g.name == "banana") {
			g.transform.localPosition = new Vector3 (0, 0, 0);
			g.transform.localEulerAngles = new Vector3 (90f, 270f, 0f);
		} else if (g.name == "Baby") {
			g.transform.localPosition = new Vector3 (-0.328f, -0.15f, -0.089f);
			g.transform.localEulerAngles = new Vector3 (359.84f, 342.3f, 311.08f);
		} else if (g.name == "TeddySitting") {
			g.transform.localPosition = new Vector3 (0, 0, 0);
			g.transform.localEulerAngles = new Vector3 (90f, -90f, 0f);
		} else if (g.name == "Spray") {
			g.transform.localPosition = new Vector3 (0, 0, -0.07f);
			g.transform.localEulerAngles = new Vector3 (90f, 0f, 0f);
		}else if (g.name == "Spray_Ext") {
			g.transform.localPosition = new Vector3 (0, -0.03f, 0);
			g.transform.localEulerAngles = Vector3.zero;
		}else if (g.name == "PaintBucketGreen") {
			g.transform.localPosition = new Vector3 (-0.073f, -0.446f, 0.209f);
			g.transform.localEulerAngles = new Vector3 (13.15548f, 98.62466f, 337.3539f);
		}else if(g.name=="PaintBrush"){
			g.transform.localPosition = new Vector3 (-0.064f, -0.007f, 0);
			g.transform.localEulerAngles = new Vector3 (0, 0, -90);
		}else if(g.name.Contains("Poster")){
			g.transform.localPosition = new Vector3 (-0.1f, 0f, 0);
			g.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}else if(g.name.Contains("Meat")){
				g.transform.localPosition = new Vector3 (-0.05f, 0.01f, 0);
			g.transform.localEulerAngles = new Vector3 (90, 0f, 0f);
		} else if (g.name.Contains ("vacuum")) {
			g.transform.localPosition = new Vector3 (-0.728f, 0.536f, -0.206f);
			g.transform.localEulerAngles = new Vector3 (123.861f, 67.481f, 1.9f);
		} else if (g.name.Contains ("chocolate_box_Bowl")) {
			// Taking this box enables orphan_home's collider and its first two children.
			GameObject orphanHome=GameObject.Find("orphan_home");
			orphanHome.GetComponent<BoxCollider> ().enabled = true;
			orphanHome.transform.GetChild(0).gameObject.SetActive (true);
			orphanHome.transform.GetChild(1).gameObject.SetActive (true);

			g.transform.localPosition = new Vector3 (0.0f, 0.192f, -0.011f);
			g.transform.localEulerAngles = new Vector3 (30.53002f, 0f, 0f);
		} else if (g.name.Contains ("card")) {
			g.transform.localPosition = new Vector3 (-0.1207f, 0.0698f, -0.0682f);
			g.transform.localEulerAngles = new Vector3 (2.914679f, 161.9681f, 299.0473f);
		} else if (g.name.Contains ("Tool")) {
			g.transform.localPosition = new Vector3 (0, 0.05f, -0.15f);
			g.transform.localEulerAngles = new Vector3 (-100f, 180f, 0f);
		} else if (g.name.Contains ("Book")) {
			g.transform.localPosition = new Vector3 (-0.084f, 0f, 0.005f);
			g.transform.localEulerAngles = new Vector3 (358.6f, 354.344f, 77.07f);
		} else if (g.name.Contains ("BirdFeeder")) {
			g.transform.localPosition = new Vector3 (-0.24f, 0.075f, -0.013f);
			g.transform.localEulerAngles = new Vector3 (0, 90f, 90f);
		} else if (g.name.Contains ("CorrectPipe")) {
			g.transform.localPosition = new Vector3 (0.01f, 0.215f, 0);
			g.transform.localEulerAngles = new Vector3 (-1.215f, -0.555f, -71.25f);
			// Taking the correct pipe shows FixPipe's marker.
			FindObjectOfType<FixPipe>().pipeMarker.SetActive(true);
		} else if (g.name.Contains ("Candles")) {
			g.transform.localPosition = new Vector3 (0.063f, 0.024f, 0.04f);
			g.transform.localEulerAngles = new Vector3 (346.9968f, 243.4156f, 86.97901f);
		} else if (g.name.Contains ("cake_plate")) {
			g.transform.localPosition = new Vector3 (-0.02f, 0.19f, -0.030f);
			g.transform.localEulerAngles = new Vector3 (302.2803f, 0.1900102f, 32f);
		} else if(g.name.Contains ("bowl")||g.name.Contains ("Bowl")){
			g.transform.localPosition = new Vector3 (0f, 0.2f, 0f);
			g.transform.localEulerAngles = new Vector3 (0, 0, 0);
		} else if(g.name.Contains("Egg")){
			g.transform.localPosition = new Vector3 (0f, 0.01f, 0.02f);
			g.transform.localEulerAngles = new Vector3 (0, 0, 90f);
		} else if(g.name.Contains("Seeds")){
			g.transform.localPosition = new Vector3 (-0.09f, .03f, 0f);
			g.transform.localEulerAngles = new Vector3 (90f, 0f, 0f);
		} else if(g.name.Contains("WaterCan")){
			// Any name containing "WaterCan", including "Env_WaterCan", also sets up CharacterIK.
			g.transform.localPosition = new Vector3 (-0.2f, .057f, 0.2f);
			g.transform.localEulerAngles = new Vector3 (16f, 90f, 0f);

		// CharacterIK is pointed at the player's "WaterCanIK" child for the right hand only, at
		// weight 0.6, without following its rotation.
		CharacterIK charIK= GetComponent<CharacterIK>();
			charIK.LevelNo = 3;
			charIK.Hand_Target_R= transform.gameObject.transform.Find("WaterCanIK").transform;
			charIK.Hand_Target_L = null;
		    charIK.targetWieght = 0.6f;
		charIK.FollowRotation = false;
		charIK.isActiveIK = true;
		} else if(g.name.Contains("Glass")){
			g.transform.localPosition = new Vector3 (0f, .25f, 0f);
			g.transform.localEulerAngles = new Vector3 (0f, 0f, 90f);
			// This scale is undone by ResetLevel10, which sets Glass back to 1.
			g.transform.localScale = new Vector3 (0.8f, 0.9f, 0.9f);
		} else if(g.name.Contains ("Handbag")){
			// Picking a handbag also frees the player from the busy state.
			GetComponent<PlayerController> ().isBusy=false;
			g.transform.localPosition = new Vector3 (-0.2f, .02f, 0f);
			g.transform.localEulerAngles = new Vector3 (0f, 90f, 0f);
		} else if(g.name.Contains("Giftbox4")){
			g.transform.localPosition = new Vector3 (-.1f, .3f, 0f);
			g.transform.localEulerAngles = new Vector3 (270f, 0f, 0f);
		} else if(g.name.Contains("Giftbox2")){
			g.transform.localPosition = new Vector3 (-0.118f, 0.096f, 0.279f);
			g.transform.localEulerAngles = new Vector3 (270f, 0f, 0f);
		} else if(g.name.Contains("Giftbox3")){
			g.transform.localPosition = new Vector3 (-0.218f, 0.205f, -0.098f);
			g.transform.localEulerAngles = new Vector3 (-1.707f, 230f, 100f);
		}
		else {
			// The item sits at its parent's origin with the parent's orientation.
			g.transform.localPosition = Vector3.zero;
			g.transform.localEulerAngles = Vector3.zero;
		}
	}

	public void SetPosition (string name)
	{
		// Runs first, so the player is freed whatever the name argument is.
		GetComponent<PlayerController> ().isBusy = false;

		// The argument picks a spray pose: "Spray1" and "Spray2" each have one pose for Spray_Ext
		// and another for other sprays. Other names skip this block.
		if(name.Contains("Spray")){
			if(name.Equals("Spray1")){
				if (FindObjectOfType<InteractionManager> ().ToPickUp.name.Contains ("Spray_Ext")) {
					GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = new Vector3 (0.005f, 0.045f, 0.05f);
					GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = new Vector3 (0, -90f, 0);
				} else {
					GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = new Vector3 (0.007f, .015f, -.06f);
					GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = new Vector3 (90f, 0f, 0f);
				}
			}else if(name.Equals("Spray2")){
				if (FindObjectOfType<InteractionManager> ().ToPickUp.name.Contains ("Spray_Ext")) {
					GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = new Vector3 (0f, -0.03f, 0);
					GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = Vector3.zero;
				} else {
					GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = new Vector3 (0, 0, -0.07f);
					GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = new Vector3 (90f, 0f, 0f);
				}
				// The second spray pose also stops IxnofenController's spray, when one exists.
				if(FindObjectOfType<IxnofenController>()){
					FindObjectOfType<IxnofenController>().StopSpray();
				}
			}
		}

		// For Gift, SchoolBag, Pipe and Baby names, holdBag is flipped: the first call turns it on
		// and the next turns it off. With no ToPickUp it is forced off.
		if (GetComponent<InteractionManager> ().ToPickUp) {

			if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Gift")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
				// Gift items also free the Player-tagged object's controller.
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
			} else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("SchoolBag") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Pipe")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
			} else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Baby")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
			}
		}else{
			animator.SetBool ("holdBag", false);
		}
	}

	/// <summary>
	/// Changes only BoxColliders on g itself, not on its children or other collider types; a null g
	/// is ignored.
	/// </summary>
	void SetTriggerOnOrOff(GameObject g,bool value){
		if (!g) {
			return;
		}
		BoxCollider[] boxColliders = g.GetComponents<BoxCollider> ();
		foreach (BoxCollider boxCollider in boxColliders) {
			boxCollider.enabled = value;
		}
	}

	void ResetLevel10(){
		// Stops CharacterIK, returns the animator to the "normal" trigger and undoes the Glass
		// scale set when it was picked.
		GetComponent<CharacterIK> ().isActiveIK = false;
		animator.SetTrigger("normal");
		GameObject.Find ("Glass").transform.localScale = new Vector3 (1, 1, 1);
	}

	void ShoppingTask(){
		// The basket parameter is set before PickInHand runs, then the player is freed.
		animator.SetBool ("BasketPicked", true);
		PickInHand ();
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
	}

	void StickPoster(){
		// Acts only when a ToUse object with a PostTask exists.
		if (GetComponent<InteractionManager> ().ToUse && GetComponent<InteractionManager> ().ToUse.GetComponent<PostTask> ()) {
			GetComponent<InteractionManager> ().ToUse.GetComponent<PostTask> ().ResetPoster ();
		}
	}

	void ShoppingItemPicked(){
		animator.SetBool ("BasketPicked", true);
	}
	void EndPoster(){
		// Frees the Player-tagged object's controller when the poster action ends.
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
	}
	void EndShovel(){
		// Forwards to CleanSnow, which must exist in the scene.
		FindObjectOfType<CleanSnow> ().EndShovel ();
	}
	public void PlayerThrowSnowBall()
	{
		// Forwards to the SnowPlayer object, if there is one.
		if (GameObject.Find ("SnowPlayer") != null) {
			GameObject.Find ("SnowPlayer").GetComponent<PlayerSnowBall> ().PlayerThrowSnowBall ();
		}
	}
	/// <summary>
	/// The first call shows the first child whose name contains "Effect" and plays the sound; the
	/// second advances the objective and destroys the item; the next item starts over.
	/// </summary>
	public void WaterThrow(){
		if (!waterThrowen) {
			waterThrowen = true;
			// The true argument includes inactive children, so a disabled effect can be found. The
			// list starts with the item itself.
			Transform[] transformChilds = FindObjectOfType<InteractionManager> ().ToPickUp.GetComponentsInChildren<Transform>(true);

			for (int i = 0; i < transformChilds.Length; i++) {
				if (transformChilds [i].name.Contains ("Effect")) {
					transformChilds [i].gameObject.SetActive (true);
					break;
				}
			}

			SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.THROWWATER);
		}else{
			// Second phase: the thrown item is destroyed and cleared from ToPickUp, and Grabed and
			// the flag are reset for the next item.
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
			Destroy (GetComponent<InteractionManager> ().ToPickUp);
			GetComponent<InteractionManager> ().ToPickUp = null;
			Grabed = false;
			waterThrowen = false;
		}
	}

	void JugPick2(){
		// After PickInHand, CharacterIK's right hand is retargeted to the "HandPostion" object
		// with no left target; the weight ends at 0.8.
		PickInHand ();
		FindObjectOfType<CharacterIK> ().weight = 0;
		FindObjectOfType<CharacterIK> ().Hand_Target_L = null;
		FindObjectOfType<CharacterIK> ().Hand_Target_R = GameObject.Find ("HandPostion").transform;
		FindObjectOfType<CharacterIK> ().weight = 0.8f;

	}
	void pick_Chocobox(){
		// Same CharacterIK retargeting as JugPick2, after the chocolate box is attached.
		PickInHand ();
		FindObjectOfType<CharacterIK> ().weight = 0;
		FindObjectOfType<CharacterIK> ().Hand_Target_L = null;
		FindObjectOfType<CharacterIK> ().Hand_Target_R = GameObject.Find ("HandPostion").transform;
		FindObjectOfType<CharacterIK> ().weight = 0.8f;

	}

	void OnStick(){
		// Trash goes to the first child of InteractionManager's TrashStick and sits at that
		// child's origin with no local rotation.
		Trash.transform.SetParent(GetComponent<InteractionManager>().TrashStick.transform.GetChild(0).transform);
		Trash.transform.localPosition = Vector3.zero;
		Trash.transform.localRotation = Quaternion.identity;
	}

	void ThrowTrash(){
		// Trash is destroyed and cleared, so OnStick needs a new Trash assigned first; the player
		// is then freed.
		Destroy (Trash);
		Trash = null;
		GetComponent<PlayerController> ().isBusy = false;
	}

	public void HitGolfBall(){
		// Forwards to MiniGolf, if one exists in the scene.
		if (FindObjectOfType<MiniGolf> ()) {
			FindObjectOfType<MiniGolf> ().AddForceToBall ();		
		}
	}

}
