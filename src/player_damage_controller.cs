/*
 * Keeps the player's accumulated damage, shows it through the in-game GUI and reports death. Start
 * applies any armour chosen for this level as a negative starting damage and sets the
 * invulnerability time by level. make_damage adds hits and opens a window in which smaller hits
 * are ignored while the overlay fades; healed closes that window. A collision with Train_Killer
 * sinks the player and reports death 1.5 seconds later.
 */
using System.Collections;
using UnityEngine;

public class player_damage_controller : MonoBehaviour {
	

	private float overall_damage;
	private bool can_damage;
	
	private bool is_player_dead;
	
	
	private bool Crush;
	
	private float r, g, b;
	public GameObject gui_obj;
	
	private int level_no;
	private float healed_time;
	
	private Coroutine heal_routine;
	
	public GUITexture damage_shower_texture;
	
	
	// Use this for initialization
	void Start () {
		
		Crush = false;
		
		int armour_selected = PlayerPrefs.GetInt("armour_selected");
		// A missing armour_selected key reads as 0 and takes this branch, and resetting the key to
		// -1 below limits the armour to one level.
		if(armour_selected != -1){
			// Armour 2 starts at -140, so 240 damage is needed to reach the death threshold of
			// 100.
			overall_damage = -(100 + (armour_selected * 20));
			int shield_value = PlayerPrefs.GetInt("shield_" + armour_selected);
			
			shield_value = shield_value - 3;
			
			if(shield_value >= 0){
				PlayerPrefs.SetInt("shield_" + armour_selected, shield_value);
			}
			else{
				PlayerPrefs.SetInt("shield_" + armour_selected, 0);
			}
			
			PlayerPrefs.SetInt("armour_selected", -1);
		}
		else{
			overall_damage = 0;
		}
		
		can_damage = true;
		
		if(damage_shower_texture != null){
			damage_shower_texture.enabled = false;
			r = damage_shower_texture.color.r;
			g = damage_shower_texture.color.g;
			b = damage_shower_texture.color.b;
		}
		
		
		if(GameObject.FindGameObjectWithTag("ingamegui") != null){
			gui_obj = GameObject.FindGameObjectWithTag("ingamegui");
		}
		
		// healed time
		
		level_no = GameManager.level_no;
		
		// Level 4 gives 1.0 seconds, and level 10 and above clamp to 0.7.
		healed_time = 1.2f - (level_no * 0.05f);
		healed_time = Mathf.Clamp(healed_time, 0.7f, 1.2f);
		
		
		show_damage();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Crush){
			transform.Translate(Vector3.down * Time.deltaTime * 1.8f);
		}

		if(Input.GetKey(KeyCode.LeftArrow)){
			if(transform.position.x > 380.5f)
			{
				transform.Translate(Vector3.left * Time.deltaTime * 5f);
			}
			
		}
		else if(Input.GetKey(KeyCode.RightArrow)){
			if(transform.position.x < 422.5f){
				
				transform.Translate(Vector3.right * Time.deltaTime * 5f);
			}
		}
		
		
		
		
		if(!can_damage && damage_shower_texture != null && !is_player_dead){
			
			damage_shower_texture.color = new Vector4(r, g, b, Mathf.Lerp(damage_shower_texture.color.a, 0f, 0.05f));
		}
		
	}
	
	
	
	
	public void make_damage(float current_damage){
		
		// A hit of 12 or more cancels the pending heal, so it still counts during the window
		// unless the player is already dead.
		if(current_damage >= 12){
			
			if(heal_routine != null){
				StopCoroutine(heal_routine);
				heal_routine = null;
			}
            can_damage = true;
			
			if(damage_shower_texture != null){
				
				damage_shower_texture.enabled = false;
				damage_shower_texture.color = new Vector4(r, g, b, 1f);
			}
		}
		
		if (can_damage && !is_player_dead)
		{
			
			
			can_damage = false;
			overall_damage = overall_damage + current_damage;
			// Death is reported only once, because is_player_dead blocks all further damage.
			if(overall_damage >= 100 ){
				is_player_dead = true;
				if(GameObject.FindGameObjectWithTag("ingamegui") != null){
					
					GameObject obj = GameObject.FindGameObjectWithTag("ingamegui");
					obj.SendMessage("player_dead");
					
				}
				
				
			}
			
			
			if(damage_shower_texture != null){
				
				damage_shower_texture.enabled = true;
			}
			
			
			show_damage();
			
			heal_routine = StartCoroutine(healed());
		}
		
	}
	
	
	public IEnumerator healed(){
		
		// WaitForSeconds uses scaled time, so the window does not end while Time.timeScale is 0.
		yield return new WaitForSeconds(healed_time);
		can_damage = true;
		
		if(damage_shower_texture != null){
			
			damage_shower_texture.enabled = false;
			damage_shower_texture.color = new Vector4(r, g, b, 1f);
		}
		
	}
	
	
	public void show_damage(){
		if(gui_obj != null){
			
			
			print("overall_damage_player: " + overall_damage);
			
			gui_obj.SendMessage("health_changes", (int)(overall_damage));
		}
		
	}
	
	public void use_medic_kit(){
		
		
		// Setting 0 also drops any negative armour offset applied in Start.
		overall_damage = 0f;
		show_damage();
	}

	void OnCollisionEnter(Collision Other)
	{
		if(Other.gameObject.name=="Train_Killer")
		{
    		print("Train");
    		GetComponent<Animation>().Play();
			if(damage_shower_texture != null){
				damage_shower_texture.color = new Vector4(r, g, b, Mathf.Lerp(damage_shower_texture.color.a, 0f, 0.05f));
			}
    		// Invoke also runs on scaled time. Sucided then freezes time and reports death to the
    		// GUI.
    		Invoke("Sucided", 1.5f);
			Crush = true;
		}

	}
	void Sucided(){
		Time.timeScale = 0;
		GameObject obj = GameObject.FindGameObjectWithTag("ingamegui");
		obj.SendMessage("player_dead");
		
	}
	
}
