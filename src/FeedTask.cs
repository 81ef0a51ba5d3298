/*
 * Completes the quest task on the first Feed call; isFeeded blocks repeats, and a preset true
 * blocks it entirely.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FeedTask : MonoBehaviour
{
    public bool isFeeded;
    void Start()
    {
       
    }
    public void Feed()
    {
        if(!isFeeded)
        {
            isFeeded = true;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
