/*
 * Sets a named Animator bool once on start. For walking civilians, it turns the character 90
 * degrees about local Y on every frame that the line from startpos to endpos hits a collider.
 */
using UnityEngine;

public class CivilanAnimationControlScript : MonoBehaviour {
    public string MyAnimation;

    public Transform startpos;
    public Transform endpos;
    RaycastHit hit;
    public bool iswalk;
    // Use this for initialization
    void Start () {
        if (MyAnimation != null)
        {
            gameObject.GetComponent<Animator>().SetBool(MyAnimation, true);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (iswalk)
        {
            Debug.DrawLine(startpos.position, endpos.position, Color.blue);
            // The cast repeats every frame, so a blocking obstacle adds another 90 degrees each
            // frame until the line is clear.
            if (Physics.Linecast(startpos.position, endpos.position, out hit))
            {
                if (hit.collider != null)
                {
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 90, transform.localEulerAngles.z);
                }
            }
        }
    }
}
