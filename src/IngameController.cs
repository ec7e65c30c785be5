/*
 * Slides the object named "Player" sideways at 5 units per second while the Left or Right flag is
 * set, within fixed x bounds; the press and release methods set and clear those flags.
 */
using UnityEngine;

public class IngameController : MonoBehaviour {

    private GameObject Player;
    private bool Left;
    private bool Right;
    // Use this for initialization
    void Start () {
        // Looked up once here, so Update needs an object named "Player" in the scene.
        Player = GameObject.Find("Player");
    }
	
	// Update is called once per frame
	void Update () {

        // When both flags are set, Left wins, since Right is checked only in the else branch.
        if (Left)
        {
            // The bound is checked before the step, so one frame's move can carry x slightly past
            // it.
            if (Player.transform.position.x > 380.5f)
            {
                Player.transform.Translate(Vector3.left * Time.deltaTime * 5.0f);
            }
        }
        else if (Right)
        {
            if (Player.transform.position.x < 422.5f)
            {
                Player.transform.Translate(Vector3.right * Time.deltaTime * 5.0f);
            }
        }
    }

    public void Left_Pressed()
    {
        Left = true;
    }
    public void Right_Pressed()
    {
        Right = true;
    }
    public void Left_Released()
    {
        Left = false;
    }
    public void Right_Released()
    {
        Right = false;
    }
}
