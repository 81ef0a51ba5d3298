/*
 * Runs one exchange between the player and an NPC. Set_CurrentTalkType chooses greet or help.
 * Talk_To_NPC shows the player's line and, after three seconds, asks the NPC held by
 * InteractionManager to reply. isTalking blocks new exchanges until Reset clears it six seconds
 * after the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkingBehaviour : MonoBehaviour
{
  public enum TalkType
    {
        Greet,
        Help
    }

    public TalkType _currenTalkType;
    public int HelpIndex;
    public bool isTalking;
    
    public void Set_CurrentTalkType(string query)
    {
        // Any other query leaves the current talk type unchanged.
        if (query.Equals("help"))
        {
            _currenTalkType = TalkType.Help;
        }
        else if(query.Equals("greet"))
        {
            _currenTalkType = TalkType.Greet;
        }
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        isTalking = false;
    }

    public void Talk_To_NPC()
    {
        if(isTalking) return;
        isTalking = true;
        
        if (GetComponent<InteractionManager>().ToTalk != null)
        {
            GetComponent<InteractionManager>().ToTalk.GetComponent<AnimalBehaviour>().SetIdel();    
        }
        
        // Six seconds is longer than the three-second wait before the NPC replies.
        Invoke("Reset",6);
        switch (_currenTalkType)
        {
            case TalkType.Greet: StartCoroutine(Greet_NPC_And_Reply(3));
                break;
            case TalkType.Help: StartCoroutine(Take_Help(3));
                break;
        }
      
    }

    IEnumerator Greet_NPC_And_Reply(float wait)
    {
       
        // The NPC is captured before the wait, so the reply goes to the one that was greeted even
        // if ToTalk changes in the meantime.
        GameObject targetObj = null;
        
        if (GetComponent<InteractionManager>().ToTalk != null)
        {
            targetObj  = GetComponent<InteractionManager>().ToTalk;
        }
        
        Dialouges.Data Greets = ChatManager.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;
        int rndm_Count = Greets.Greetings.Count;
        // Random.Range with ints excludes the upper bound, so any index of Greetings can be
        // picked, and the list must not be empty. The same index is passed to Greet_Reply.
        int rndm_No = Random.Range(0, rndm_Count);
        string reply = Greets.Greetings[rndm_No].my_Dialouge;

        ChatManager.Instance.ShowDialog(gameObject, reply, PositionSet.right, 3);
        
        yield return new WaitForSeconds(wait);

        if (targetObj != null)
        {
            targetObj.GetComponent<AnimalBehaviour>().Greet_Reply(rndm_No);
        }
    }

    IEnumerator Take_Help(float wait)
    {
        GameObject targetObj = null;
        
        if (GetComponent<InteractionManager>().ToHelp != null)
        {
            targetObj  = GetComponent<InteractionManager>().ToHelp;
        }
        
        Dialouges.Data Help = ChatManager.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;
        int rndm_Count = Help.Help_Questions[Constants.selectedLevel].help_String.Count;
        // HelpIndex picks the line inside the current level's list and is passed unchanged to
        // Help_Reply.
        string reply = Help.Help_Questions[Constants.selectedLevel].help_String[HelpIndex];

        ChatManager.Instance.ShowDialog(gameObject, reply, PositionSet.right, 3);
        
        yield return new WaitForSeconds(wait);
        if (targetObj != null)
        {
            targetObj.GetComponent<AnimalBehaviour>().Help_Reply(HelpIndex);
        }
    }
    
}
