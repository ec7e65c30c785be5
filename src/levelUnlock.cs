/*
 * Unlocks level-select buttons from the saved "currentlevel" PlayerPrefs value, re-checking every
 * frame; Start only prints that value.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelUnlock : MonoBehaviour
{
	public GameObject level, level_1, level_2,env;
    // Start is called before the first frame update
   
	void Start()
    {
		print("check playerpref "+PlayerPrefs.GetInt("currentlevel"));
		
    }

    // Update is called once per frame
    void Update()
    {
      
		for (int i = 1; i<= PlayerPrefs.GetInt("currentlevel"); i++)
        {

			if (PlayerPrefs.GetInt("currentlevel") >= i && i<15)
				level.transform.GetChild(i).GetComponent<Button>().interactable = true;
			// For example, with currentlevel 17, i from 15 to 17 enables children 0 to 2 of
			// level_1. Child 0 of level is never enabled, and any i above 44 enables nothing.
			if (PlayerPrefs.GetInt("currentlevel") >= i && i > 14 && i <30)
				level_1.transform.GetChild(i-15).GetComponent<Button>().interactable = true;
			if (PlayerPrefs.GetInt("currentlevel") >= i && i > 29 && i < 45)
				level_2.transform.GetChild(i-30).GetComponent<Button>().interactable = true;
		}
    }
}
