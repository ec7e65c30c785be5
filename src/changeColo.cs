using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class changeColo : MonoBehaviour
{
	private Renderer rend;

	// Start is called before the first frame update
	void Start()
    {
		rend = GetComponent<Renderer>();
	}

    // Update is called once per frame
    void Update()
    {
        // Runs every frame at 100 or more, so white returns only five seconds after the counter
        // falls below.
        if (WeaponLauncher.instance.Counter >= 100)
        {
			rend.material.color = Color.red;
			StartCoroutine(changeColor());

		}
    }

	public IEnumerator changeColor(){
		yield return new WaitForSeconds(5);
		rend.material.color = Color.white;
	}
}
