/*
 * Shares the level number and ride flag through Instance, set in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int CurrentLevel = 1;
    public bool loopRunning;

    void Awake()
    {
        Instance = this;
    }
}
