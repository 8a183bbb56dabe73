/*
 * ShowNextMsg waits delay seconds of scaled time, then shows the next message; calling past the
 * last throws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameTutorial : MonoBehaviour
{
    [SerializeField]
    Text msgTxt;
    [SerializeField]
    string[] messages;
    int next;

    public IEnumerator ShowNextMsg(int delay)
    {
        yield return new WaitForSeconds(delay);
        msgTxt.text = messages[next++];
    }
}
