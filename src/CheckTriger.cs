/*
 * Drives the player's scripted walk from the ticket counter to a hyperloop seat by reacting to
 * trigger colliders identified by name. Each trigger freezes or hands off player input and hides
 * its own object so it fires only once. The ticket button calls TicketBtnUp, which starts a
 * level-specific handoff to a forklift or a car. An external call to DoorOpen turns walking back
 * on so the SeatPoint trigger can be reached. GameManager.Instance.CurrentLevel chooses the
 * avatar, the player model and the handoff. Both coroutines end by deactivating this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CheckTriger : MonoBehaviour
{
    public GameObject ticketbtn;
    public CanvasGroup playerControls;
    public CanvasGroup loopControls;
    public GameObject TicketBookDilog;


    public Animator HyperLoopDoor;
    public GameObject hyperloopDoorPoint;
    public GameObject SeatPoint;
    [SerializeField]
    Text dialogTxt;
    [SerializeField]
    GameObject loopCam;
    [SerializeField]
    GameObject playerCam;
    [SerializeField]
    GameObject loopCharacters;
    [SerializeField]
    GameObject sceneCam;
    [SerializeField]
    Avatar[] playerAvatar;
    [SerializeField]
    GameObject[] player;

    public CanvasGroup minimapCGroup;


    //AUDIOS
    [SerializeField]
    AudioSource[] audios;
    [SerializeField]
    AudioSource doorClose;
    [SerializeField]
    AudioSource doorOpen;
    [SerializeField]
    AudioSource markerSFX;
    [SerializeField]
    AudioSource thankYouSFX;

    [SerializeField]
    RCC_CarControllerV3[] car;
    [SerializeField]
    UnityStandardAssets.Utility.SmoothFollow sFollow;
    [SerializeField]
    GameObject carMarker;

    //LVL1, 3,5,6
    [SerializeField]
    GameObject forkLifter;

    [SerializeField]
    bl_MiniMap miniMap;
    [SerializeField]
    Text bannerTxt;

    [SerializeField]
    Transform openDoorPoint;
    /// <summary>
    /// Levels are numbered from 1, so level 1 uses index 0 of both playerAvatar and player, and
    /// each array needs at least CurrentLevel entries.
    /// </summary>
    void Awake()
    {
        GetComponent<Animator>().avatar = playerAvatar[GameManager.Instance.CurrentLevel-1];
        player[GameManager.Instance.CurrentLevel - 1].SetActive(true);
    }

    /// <summary>
    /// Alpha alone would leave hidden buttons clickable, so raycast blocking and interactability
    /// are switched along with visibility.
    /// </summary>
    private void ToggleControls(CanvasGroup controls, bool turnOn)
    {
        // turns control button on and off indicating when player can move
        if (turnOn)
        {
            controls.alpha = 1;
        }
        else
        {
            controls.alpha = 0;
        }

        controls.blocksRaycasts = turnOn;
        controls.interactable = turnOn;
    }
    /// <summary>
    /// Triggers are matched only by GameObject name, and each handled trigger is deactivated so it
    /// cannot fire again.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "ticketcounter")
        {
            audios[2].Play();
            other.gameObject.SetActive(false);
            ticketbtn.SetActive(true);
            other.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            ToggleControls(playerControls, false);
            // A kinematic body stops physics from moving the player while the ticket UI is up.
            // DoorOpen turns physics back on for the later walk.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Copying the trigger's rotation makes the player face the same way as the counter.
            transform.rotation = other.transform.rotation;

        }

        else if (other.name == "HyperLoopDoor")
        {
            markerSFX.Play();
            other.gameObject.SetActive(false);
            doorOpen.Play();
            ToggleControls(playerControls, false);
            transform.rotation = other.transform.rotation;
            HyperLoopDoor.SetBool("DoorOpen", true);
            // The player stays frozen until DoorOpen is called.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        else if (other.name == "SeatPoint")
        {
            // Input moves from the walking controls to the loop controls, and the view switches to
            // the loop camera before the fade starts.
            GameManager.Instance.loopRunning = true;
            ToggleControls(playerControls, false);
            ToggleControls(loopControls, true);
            playerCam.SetActive(false);
            loopCam.SetActive(true);
            doorClose.Play();
            HyperLoopDoor.SetBool("DoorOpen", false);
            other.gameObject.SetActive(false);
            StartCoroutine(Delay());
        }
    }
    /// <summary>
    /// Timeline: the fade runs 1s in, holds 1s, then runs 1s out. At 1s the level 1 tutorial
    /// message appears. At 2.3s, on level 1 only, time is paused and the music swaps.
    /// </summary>
    IEnumerator Delay()
    {
       Fader.Instance.FadeIn(1).Pause(1f).FadeOut(1f);
        dialogTxt.text = "Build an appropriate vacuum for the hyperloop to start its ride";
        yield return new WaitForSeconds(1);
        if (GameManager.Instance.CurrentLevel == 1)
        {
            StartCoroutine(GameObject.FindGameObjectWithTag("Tutorial").GetComponent<GameTutorial>().ShowNextMsg(1));
        }
        yield return new WaitForSeconds(1.3f);
        if (GameManager.Instance.CurrentLevel == 1)
        {
            // This pause comes after the last scaled wait, so the coroutine still reaches its end.
            // A WaitForSeconds placed after it would never finish while timeScale is 0.
            Time.timeScale = 0;
        }
        audios[0].Stop();
        audios[1].Play();      
        gameObject.SetActive(false);

    }

    /// <summary>
    /// Called from the ticket button. It hides the minimap and the button, plays the receive
    /// animation, then starts the handoff.
    /// </summary>
    public void TicketBtnUp()
    {
        minimapCGroup.alpha = 0;
        GetComponent<Animator>().SetTrigger("Receive");
        ticketbtn.SetActive(false);
        StartCoroutine(ThankYouPlay());
    }
    IEnumerator ThankYouPlay()
    {
        audios[3].Play();
        audios[1].Play();
        // The thank-you and handoff begin after 1.3s of scaled time.
        yield return new WaitForSeconds(1.3f);
        thankYouSFX.Play();
        // Levels 1, 3, 5 and 6 hand off to the forklift and the scene camera. Level 2 picks a
        // random car, and level 4 always uses car[0]. Any other level only hides the player camera
        // and this object.
        switch (GameManager.Instance.CurrentLevel)
        {
            case 1:
                bannerTxt.text = "Pick the luggage container & drop it to the hyperloop.";
                GameObject.Find("DropBoxCivilian").GetComponent<ActivateBox>().DropBox();
                ToggleControls(playerControls, false);
                sceneCam.SetActive(true);
                miniMap.m_Target = forkLifter;

                break;
            case 2:
                bannerTxt.text = "Drive the car to the hyperloop.";
                GoToCar();
                break;
            case 3:
                bannerTxt.text = "Pick the luggage container & drop it to the hyperloop.";
                GameObject.Find("DropBoxCivilian").GetComponent<ActivateBox>().DropBox();
                miniMap.m_Target = forkLifter;
                ToggleControls(playerControls, false);
                sceneCam.SetActive(true);
                break;
            case 4:
                bannerTxt.text = "Drive the car to the hyperloop.";
                miniMap.m_Target = car[0].gameObject;
                car[0].canControl = true;
                sFollow.target = car[0].transform;
                carMarker.SetActive(true);
                car[0].GetComponent<HoldGameControl>().ToggleControl(true);



                break;
            case 5:
                bannerTxt.text = "Pick the luggage container & drop it to the hyperloop.";
                miniMap.m_Target = forkLifter;
                GameObject.Find("DropBoxCivilian").GetComponent<ActivateBox>().DropBox();
                ToggleControls(playerControls, false);
                sceneCam.SetActive(true);
                break;
            case 6:
                bannerTxt.text = "Pick the luggage container & drop it to the hyperloop.";
                miniMap.m_Target = forkLifter;
                GameObject.Find("DropBoxCivilian").GetComponent<ActivateBox>().DropBox();
                ToggleControls(playerControls, false);
                sceneCam.SetActive(true);
                break;
            default:

                break;
        }
        print("oofeeeed");
        playerCam.SetActive(false);

        // Deactivating this object also ends the coroutine.
        gameObject.SetActive(false);
    }

    private void GoToCar()
    {
        // The integer Random.Range excludes its upper bound, so i lies in 0..car.Length-1. The
        // minimap, camera follow and marker are all pointed at that same car.
        int i = Random.Range(0, car.Length);
        car[i].canControl = true;
        sFollow.target = car[i].transform;
        carMarker.SetActive(true);
        car[i].GetComponent<HoldGameControl>().ToggleControl(true);

        miniMap.m_Target = car[i].gameObject;
    }
    /// <summary>
    /// Faces the player toward the open door, enables the SeatPoint trigger and unfreezes physics
    /// so the player can walk to the seat.
    /// </summary>
    public void DoorOpen()
    {
        

        transform.rotation = openDoorPoint.rotation;
        SeatPoint.SetActive(true);
        dialogTxt.text = "Reach the marker to sit on your seat";
        ToggleControls(playerControls, true);
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }
}
