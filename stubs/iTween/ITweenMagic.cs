// Stand-in for ITweenMagic, a component that plays a tween authored on it in the editor (an iTween
// helper): not its code, written from the game's calls. The game only switches it on and off; the
// authored tween is scene data that is not here, so it has nothing to play.
using UnityEngine;

public class ITweenMagic : MonoBehaviour
{
}
