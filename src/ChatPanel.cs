/*
 * Keeps a speech bubble next to a followed object. SetDialog must run first to bind the parent
 * canvas, the text, the target and the side. After that, FixedUpdate moves the bubble each physics
 * step in a way that depends on the canvas render mode. The whole canvas is destroyed after the
 * given lifetime, and the bubble stops moving once the target is gone.
 */
using UnityEngine;

using UnityEngine.UI;
public class ChatPanel : MonoBehaviour
{
    public string Text;
    public PositionSet current_set;
    public Transform _object;
    /// <summary>
    /// Offset from the target. In screen-space overlay mode it is a fraction of the canvas size,
    /// and in world-space mode it is in world units.
    /// </summary>
    public float distance;
    private Vector3 ViewportPosition;
    private RectTransform CanvasRect;
    public Text _text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    

    public void SetDialog(string story, GameObject target, PositionSet stringPosition, int DestoryTime){

        // The parent is treated as the canvas. The fixed 0.006 scale shrinks it, and destroying
        // that object removes the whole bubble after DestoryTime seconds.
        CanvasRect = transform.parent.GetComponent<RectTransform>();
        CanvasRect.localScale = new Vector3(0.006f,0.006f,0.006f);
        _text.text = story;
        _object = target.transform;
        current_set = stringPosition;
        Destroy(CanvasRect.gameObject, DestoryTime);
    }
    void FixedUpdate()
    {
        if(_object != null){

            if(CanvasRect.GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceOverlay){
                // Viewport coordinates run from 0 to 1 across the screen, and WorldPosition turns
                // them into positions relative to the canvas centre.
                ViewportPosition = Camera.main.WorldToViewportPoint(_object.position);
                Vector2 WorldPos = WorldPosition(current_set);
                GetComponent<RectTransform>().anchoredPosition = WorldPos;
            }
            else if(CanvasRect.GetComponent<Canvas>().renderMode == RenderMode.WorldSpace){
                CanvasRect.position = this.Position(current_set);
                // Turns the world-space bubble toward the main camera so its text faces the
                // viewer.
                CanvasRect.transform.LookAt(Camera.main.transform);
            }
        }
    }

    Vector3 Position(PositionSet set){

        switch(set){

            case PositionSet.left : return new Vector3(_object.position.x,_object.position.y + distance, _object.position.z);
            case PositionSet.right : return new Vector3(_object.position.x,_object.position.y + distance,_object.position.z);
            case PositionSet.up : return new Vector3(_object.position.x,_object.position.y + distance,_object.position.z);
            case PositionSet.down : return new Vector3(_object.position.x,_object.position.y - distance,_object.position.z);
            default : return Vector2.zero;
        }
    }

    /// <summary>
    /// Maps the viewport point to an anchored position relative to the canvas centre and adds the
    /// offset on one axis. Example: with side up, viewport y 0.5, distance 0.1 and canvas height
    /// 600, the result is 0.6*600 - 300 = 60.
    /// </summary>
    Vector2 WorldPosition(PositionSet set)
    {
        switch (set)
        {
            case PositionSet.left: return new Vector2((ViewportPosition.x - distance) * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, (ViewportPosition.y) * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
            case PositionSet.right: return new Vector2((ViewportPosition.x + distance) * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, (ViewportPosition.y) * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
            case PositionSet.up: return new Vector2((ViewportPosition.x) * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, (ViewportPosition.y + distance) * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
            case PositionSet.down: return new Vector2((ViewportPosition.x) * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, (ViewportPosition.y - distance) * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
            default: return Vector2.zero;
        }
    }
}
