/*
 * Loads the dialogue lines once at start from the DialougesList JSON text asset in Resources.
 * Newtonsoft.Json deserializes it into Game_Dialouges, which TalkingBehaviour reads through the
 * ChatManager object.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class Dialouges : MonoBehaviour
{
    [System.Serializable]
    public class Dialouge
    {
        public string my_Dialouge;
    }

    [System.Serializable]
    public class Help_Dialouges
    {
        public List<string> help_String;
    }
    
    [System.Serializable]
    public class Data
    {
        public List<Dialouge> Greetings = new List<Dialouge>();
        public List<Dialouge> Greet_Positive_Replies = new List<Dialouge>();
        public List<Dialouge> Greet_Negative_Replies = new List<Dialouge>();

        /// <summary>
        /// Holds one list of strings per entry, and TalkingBehaviour picks the entry by
        /// Constants.selectedLevel.
        /// </summary>
        public List<Help_Dialouges> Help_Questions = new List<Help_Dialouges>();
        public List<Help_Dialouges> Help_Replies = new List<Help_Dialouges>();
    }

    public Data Game_Dialouges;
    // Start is called before the first frame update
    void Start()
    {
        TextAsset textAsset=Resources.Load("Dialouges/DialougesList") as TextAsset;
        string jsonString = textAsset.ToString();
        
        Game_Dialouges = new Data();
        
        Game_Dialouges = JsonConvert.DeserializeObject<Data>(jsonString);
    }

   
}
