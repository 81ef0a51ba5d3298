/*
 * Spawns a speech-bubble prefab at the origin. It passes the text, the object to follow, the
 * placement side and a lifetime in seconds to its ChatPanel, which positions the bubble and later
 * destroys it.
 */
using UnityEngine;


public class ChatManager : SingletonForScripts <ChatManager>
{
    public GameObject Dialog;
    GameObject temp;
    public void ShowDialog(GameObject obj, string dialog = "No", PositionSet Pos = PositionSet.up, int DestroyTime = 20){

        temp = Instantiate(Dialog,Vector3.zero,Quaternion.identity);
        temp.GetComponentInChildren<ChatPanel>().SetDialog(dialog,obj,Pos,DestroyTime);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

   
}
