using UnityEngine;

/// <summary>
/// Holds path settings for a ball; this class has no behaviour of its own.
/// </summary>
public class TennisBall : MonoBehaviour
{
    public Transform startPosition;
    public float Height;
    public Transform EndPosition;
    public float Speed;

    public AnimationCurve Curve1;
    public AnimationCurve Curve2;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
