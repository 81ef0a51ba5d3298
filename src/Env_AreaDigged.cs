using UnityEngine;

/// <summary>
/// Sets how grown the dug garden looks when the scene starts, using UserPrefs.watered as the growth
/// stage. Each stage shows the plants and, step by step, raises the grass alpha by 0.1 from stage
/// 2, scales the plants up to 50, lifts them, and enables and resizes their first and then second
/// child meshes. Any stage above 10 gives the full look and turns on the collider. The grass tint
/// is only applied when UserPrefs.isDug is set. HidePlants later hides the plants and the watering
/// can.
/// </summary>
public class Env_AreaDigged : MonoBehaviour {

	/// <summary>
	/// Sprite whose alpha shows how much grass has grown.
	/// </summary>
	public SpriteRenderer grass;
	/// <summary>
	/// From stage 6 onward, each plant needs a first child with a MeshRenderer, and from stage 9 a
	/// second child as well.
	/// </summary>
	public Transform[] plants;
    /// <summary>
    /// Enabled only for stages above 10.
    /// </summary>
    public BoxCollider collider;
	private int size;
	private Color grassColor;

    void Start()
    {
        // Starts from the sprite's own colour with alpha 0, so stages up to 1 show no grass.
        grassColor = grass.color;
        grassColor.a = 0;
        Debug.Log("Plant size: " + UserPrefs.watered);

        // A stage of 0 or below matches no case and fails the default's check, so the plants keep
        // their scene state.
        switch (UserPrefs.watered)
        {
            // Stage 1 only reveals the plants at their scene scale.
            case 1:
                {
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                    }
                }
                break;
            case 2:
                {
                    grassColor.a = 0.1f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(20, 20, 20);
                    }
                }
                break;
            case 3:
                {
                    grassColor.a = 0.2f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(30, 30, 30);
                    }
                }
                break;
            case 4:
                {
                    grassColor.a = 0.3f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(40, 40, 40);
                    }
                }
                break;
            case 5:
                {
                    grassColor.a = 0.4f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(50, 50, 50);
                    }
                }
                break;
            // Stage 6 keeps scale 50 but makes the first child mesh visible.
            case 6:
                {
                    grassColor.a = 0.5f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(50, 50, 50);
                        pl.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
                break;
            // From stage 7 the plants are moved to fixed world heights that rise by stage: 0.2,
            // 0.28, 0.32, 0.38 and 0.4.
            case 7:
                {
                    grassColor.a = 0.6f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        Vector3 pos = pl.transform.position;
                        pos.y = 0.2f;
                        pl.transform.position = pos;
                        pl.localScale = new Vector3(50, 50, 50);
                        pl.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        // Sets an absolute scale on the first child, replacing its scene scale.
                        pl.transform.GetChild(0).localScale = new Vector3(0.002f, 0.002f, 0.002f);
                    }
                }
                break;
            case 8:
                {
                    grassColor.a = 0.7f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        Vector3 pos = pl.transform.position;
                        pos.y = 0.28f;
                        pl.transform.position = pos;
                        pl.localScale = new Vector3(50, 50, 50);
                        pl.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        pl.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                    }
                }
                break;
            // Stage 9 also shows the second child mesh, at its scene scale.
            case 9:
                {
                    grassColor.a = 0.8f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(50, 50, 50);
                        Vector3 pos = pl.transform.position;
                        pos.y = 0.32f;
                        pl.transform.position = pos;
                        pl.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        pl.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                        pl.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
                break;
            case 10:
                {
                    grassColor.a = 0.9f;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(50, 50, 50);
                        Vector3 pos = pl.transform.position;
                        pos.y = 0.38f;
                        pl.transform.position = pos;
                        pl.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        pl.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                        pl.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        // += adds to the second child's current scale instead of replacing it; for
                        // example, 0.01 becomes 0.012 at stage 10.
                        pl.transform.GetChild(1).localScale += new Vector3(0.002f, 0.002f, 0.002f);
                    }
                }
                break;
            default:
                // Every stage above 10, whether 11 or 30, gets the same finished look.
                if (UserPrefs.watered > 10)
                {
                    grassColor.a = 1;
                    foreach (Transform pl in plants)
                    {
                        pl.gameObject.SetActive(true);
                        pl.localScale = new Vector3(50, 50, 50);
                        Vector3 pos = pl.transform.position;
                        pos.y = 0.4f;
                        pl.transform.position = pos;
                        pl.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        pl.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                        pl.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
                        pl.transform.GetChild(1).localScale += new Vector3(0.003f, 0.003f, 0.003f);
                    }
                    collider.enabled = true;
                }
                break;
        }
        // The alpha is computed for every stage but only applied once the area has been dug.
        if (UserPrefs.isDug)
        {
            grass.color = grassColor;
        }
    }

	/// <summary>
	/// Deactivates every plant, and also the watering can if an active one is found.
	/// </summary>
	public void HidePlants()
	{
		foreach(Transform pl in plants)
		{
			pl.gameObject.SetActive(false);
		}
		if(FindObjectOfType<Env_WateringCan>())
		{
			FindObjectOfType<Env_WateringCan>().gameObject.SetActive(false);
		}
	}
}
