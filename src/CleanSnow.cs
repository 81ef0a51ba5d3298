using UnityEngine;

/// <summary>
/// A patch of snow or soil to shovel, reached through the Use button. ShovelButtonPressed starts
/// the player's shovel stroke; the stroke's animation event (HandPosition.EndShovel) calls
/// EndShovel, which clears the spot where the player stands through the CleanerTool and raises
/// onEndShovel once per stroke.
/// </summary>
public class CleanSnow : MonoBehaviour
{
    public delegate void EndShovelHandler();
    public static event EndShovelHandler onEndShovel;

    public CleanerTool tool;

    void Start()
    {
        if (!tool)
        {
            tool = GetComponentInChildren<CleanerTool>();
        }
        if (!tool)
        {
            tool = FindObjectOfType<CleanerTool>();
        }
    }

    public void ShovelButtonPressed()
    {
        GameObject player = GameObject.FindWithTag("Player");
        if (player)
        {
            player.GetComponent<Animator>().SetTrigger("Shovel");
        }
    }

    public void EndShovel()
    {
        GameObject player = GameObject.FindWithTag("Player");
        Collider area = GetComponentInChildren<Collider>();
        if (tool && player && area)
        {
            // The stroke lands where the player stands, mapped across the patch's ground (x, z).
            Bounds b = area.bounds;
            Vector3 p = player.transform.position;
            float u = b.size.x > 0f ? (p.x - b.min.x) / b.size.x : 0.5f;
            float v = b.size.z > 0f ? (p.z - b.min.z) / b.size.z : 0.5f;
            tool.CleanAt(new Vector2(u, v));
        }
        // Shovelling repeats: Use shows again while the player stands on the patch.
        if (FindObjectOfType<InteractionManager>().ToUse == gameObject)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
        }
        if (onEndShovel != null)
        {
            onEndShovel();
        }
    }
}
