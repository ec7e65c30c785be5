/*
 * Fires projectiles from a weapon and manages its ammo, reload, target lock-on and an overheat
 * cooldown. Shoot spawns either physics missiles or player bullets at rotating spawn points, plays
 * muzzle effects and sounds, and counts player bullets in Counter. Update reads that count: at 100
 * or more it shows the cooldown text, mutes the AudioSource and starts the removeEffect and
 * cooldown coroutines, which both wait 5 seconds and then undo those effects. Update also picks
 * and drops lock-on targets and refills Ammo after ReloadTime once it runs out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class WeaponLauncher : WeaponBase
{
    public float FireRate = .1f;
    public float Spread = 1f;
    public Transform[] MissileOuter;
    public GameObject Missile;
    public float ForceShoot = 8000;
    public int NumBullet = 1;
    public int Ammo = 10;
    public int AmmoMax = 10;
    public float ReloadTime = 1f;
    public bool InfinityAmmo = false;
    public bool ShowHUD = true;
    public float DistanceLock = 200;
    public float TimeToLock = 2f;
    /// <summary>
    /// Threshold on the dot product of the unit direction to a target and the weapon's forward; 0.8
    /// keeps targets within about 37 degrees of forward.
    /// </summary>
    public float AimDirection = .8f;
    public Texture2D TargetLockOnTexture;
    public Texture2D TargetLockedTexture;
    public bool Seeker = false;
    /// <summary>
    /// Time of the last Unlock; a new target can only be taken TimeToLock seconds after it.
    /// </summary>
    float timetolockcount;
    float nextFireTime;
    GameObject target;
    public float ShellLifeTime = 4f;
    public int ShellOutForce = 300;
    public GameObject Shell;
    public Transform[] ShellOuter;
    /// <summary>
    /// Rotation speed applied to TorqueObject, set to TorqueSpeedAxis on each shot and decayed in
    /// Update.
    /// </summary>
    Vector3 torqueTemp;
    public float MuzzleLifeTime = 2f;
    public GameObject Muzzle;
    public AudioClip[] SoundGun;
    public AudioClip SoundReloading;
    public AudioClip SoundReloaded;
    float reloadTimeTemp;
    AudioSource audio;
    [HideInInspector]
    public bool Reloading = false;
    [HideInInspector]
    public float ReloadingProcess = 0f;

    //if script is playing building missile launch units
    //this would change behaviour of script
    public bool is_rocket_launcher = false;

    //no of rockets remaining
    int rockets_remaining = 0;
    InGameGUI gui_script;

    public GameObject player_bullet;
    //Others
    float screen_width_mid;       //Screen center width
    float screen_height_mid;      //Screen center height
    /// <summary>
    /// Number of player bullets fired since the last cooldown; 100 triggers overheating.
    /// </summary>
    public int Counter;
    public GameObject SteamEffect;
    /// <summary>
    /// Assigned in Start, so with several launchers the last one started is the one held here.
    /// </summary>
    public static WeaponLauncher instance = null;
    public bool isCoolDown = false;
    public Text coolDownText;
    /// <summary>
    /// Seconds shown in the overheat text; counts down in Update and is set back to 5 by cooldown.
    /// </summary>
    float coolDownTimer = 5f;
    public GameObject heatsound;
    void Start()
    {
        instance = this;
        heatsound.SetActive(false);
        coolDownText.enabled = false;
        SteamEffect.transform.GetChild(0).gameObject.SetActive(false);
        // Falls back to the root of the hierarchy so spawned projectiles get an owner.
        if (!Owner)
        {
            Owner = transform.root.gameObject;
        }
        if (!audio)
        {
            audio = GetComponent<AudioSource>();
            if (!audio)
            {
                gameObject.AddComponent<AudioSource>();
            }
        }


        //initialzing rockets remaining
        //and getting gui script

        if (is_rocket_launcher && GameObject.FindGameObjectWithTag("ingamegui") != null)
        {
            // Both the GUI counter and the local count start at the spawner's max_rockets value.
            gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
            gui_script.rocket_remaining
                    = enemy_spawner.max_rockets;
            rockets_remaining = enemy_spawner.max_rockets;
        }
        // Integer division, so for a 1921-pixel-wide screen the midpoint is 960.
        screen_width_mid = Screen.width / 2;
        screen_height_mid = Screen.height / 2;
    }

    void Update()
    {
        // While Counter stays at 100 or more, these blocks run every frame until cooldown() resets
        // Counter to 0 after 5 seconds; the steam and the cooldown start once, on the first frame.
        if (Counter >= 100 && !isCoolDown)
        {
            SteamEffect.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(removeEffect());
            StartCoroutine(cooldown());
        }

        // Runs on every overheated frame, so the timer drops by each frame's deltaTime until
        // cooldown resets Counter.
        if (Counter >= 100)
        {
            coolDownTimer -= Time.deltaTime;
            coolDownText.enabled = true;
            coolDownText.text = "Gun OverHeated wait Cooling Down " + coolDownTimer.ToString("F1") + "s";
            GetComponent<AudioSource>().enabled = false;
            isCoolDown = true;
            heatsound.SetActive(true);
        }

        if (TorqueObject)
        {
            TorqueObject.transform.Rotate(torqueTemp * Time.deltaTime);
            // Lerp by deltaTime moves the spin a fraction of the way to zero each frame, so it
            // slows smoothly after a shot.
            torqueTemp = Vector3.Lerp(torqueTemp, Vector3.zero, Time.deltaTime);
        }
        // Each tagged object inside the aim cone can become the target once the lock delay has
        // passed; when several qualify, the last one checked in the loops wins.
        if (Seeker)
        {
            for (int q = 0; q < TargetTag.Length; q++)
            {
                if (GameObject.FindGameObjectsWithTag(TargetTag[q]).Length > 0)
                {
                    GameObject[] targets = GameObject.FindGameObjectsWithTag(TargetTag[q]);
                    for (int i = 0; i < targets.Length; i++)
                    {
                        if (targets[i])
                        {
                            Vector3 A = (targets[i].transform.position - transform.position).normalized;
                            float d = Vector3.Dot(A, transform.forward);
                            if (d >= AimDirection)
                            {
                                if (timetolockcount + TimeToLock < Time.time)
                                {
                                    target = targets[i];
                                }
                            }
                        }
                    }
                }
            }
        }
        // A locked target is dropped as soon as it is farther than DistanceLock or leaves the aim
        // cone, which also restarts the lock delay.
        if (target)
        {
            float dis = Vector3.Distance(transform.position, target.transform.position);
            Vector3 A = (target.transform.position - transform.position).normalized;
            float d = Vector3.Dot(A, transform.forward);
            if (dis > DistanceLock || d <= AimDirection)
            {
                Unlock();
            }
        }
        if (Reloading)
        {
            // Counts down from 1 to 0 over the reload: with ReloadTime 1, it is 1 at the start and
            // 0.5 after half a second.
            ReloadingProcess = 1.0f / ReloadTime * (reloadTimeTemp + ReloadTime - Time.time);
            if (Time.time >= reloadTimeTemp + ReloadTime)
            {
                Reloading = false;
                if (SoundReloaded && audio && !GameManager1.isSoundMute)
                {
                    audio.PlayOneShot(SoundReloaded);
                }
                Ammo = AmmoMax;
            }
        }
        else if (Ammo <= 0)
        {
            // Running out of ammo drops the lock and records the reload start time that the branch
            // above compares against.
            Unlock();
            Reloading = true;
            reloadTimeTemp = Time.time;
            if (SoundReloading && audio && !GameManager1.isSoundMute)
            {
                audio.PlayOneShot(SoundReloading);
            }
        }
    }

    /// <summary>
    /// Draws a marker over the target on screen, only for targets within 60 degrees of the current
    /// camera's forward (dot above 0.5); a locked target also gets its name and distance rounded
    /// down to whole meters.
    /// </summary>
    void DrawTargetLockon(Transform aimtarget, bool locked)
    {
        if (!ShowHUD)
        {
            return;
        }
        if (Camera.current)
        {
            Vector3 dirToAim = (aimtarget.position - Camera.current.transform.position).normalized;
            float dotdir = Vector3.Dot(dirToAim, Camera.current.transform.forward);
            if (dotdir > .5f)
            {
                Vector3 screen_point = Camera.current.WorldToScreenPoint(aimtarget.transform.position);
                float dis = Vector3.Distance(transform.position, aimtarget.transform.position);
                if (locked)
                {
                    if (TargetLockedTexture)
                    {
                        // WorldToScreenPoint measures y from the bottom of the screen and GUI
                        // measures from the top, so y is flipped and the texture is centered on
                        // the point.
                        GUI.DrawTexture(new Rect(screen_point.x - TargetLockedTexture.width / 2, Screen.height - screen_point.y - TargetLockedTexture.height / 2, TargetLockedTexture.width, TargetLockedTexture.height), TargetLockedTexture);
                    }
                    GUI.Label(new Rect(screen_point.x + 40, Screen.height - screen_point.y, 200, 30), aimtarget.name + " " + Mathf.Floor(dis) + "m.");
                }
                else if (TargetLockOnTexture)
                {
                    GUI.DrawTexture(new Rect(screen_point.x - TargetLockOnTexture.width / 2, Screen.height - screen_point.y - TargetLockOnTexture.height / 2, TargetLockOnTexture.width, TargetLockOnTexture.height), TargetLockOnTexture);
                }
            }
        }
        else
        {

        }
    }
    void OnGUI()
    {

    }
    /// <summary>
    /// Clears the target and stamps the time, so Seeker must wait TimeToLock seconds before locking
    /// again.
    /// </summary>
    void Unlock()
    {
        timetolockcount = Time.time;
        target = null;
    }
    /// <summary>
    /// Fires one volley of NumBullet projectiles if ammo and the fire delay allow it. The rocket
    /// count and Ammo each drop by one per volley, not per projectile.
    /// </summary>
    public void Shoot()
    {
        //check for rockets
        //tell the player to flee
        if (is_rocket_launcher && rockets_remaining <= 0)
        {
            return;
        }
        // Setting Ammo to 1 makes the ammo check below pass on each call.
        if (InfinityAmmo)
        {
            Ammo = 1;
        }
        // nextFireTime is set to the shot time and then raised by FireRate at the end, so shots
        // are spaced by more than FireRate. At FireRate 0.1, a shot at t=1.0 allows the next
        // only after t=1.1.
        if (Ammo > 0 && Time.time > nextFireTime)
        {
            //if friendly fire, reduce rockets by 1
            if (is_rocket_launcher)
            {
                // The GUI is updated along with the count so the displayed rockets match the local
                // value.
                rockets_remaining -= 1;
                if (gui_script != null)
                {
                    gui_script.rocket_remaining = rockets_remaining;
                }
            }
            nextFireTime = Time.time;
            torqueTemp = TorqueSpeedAxis;
            Ammo--;

            Vector3 spawnPos = transform.position;
            Quaternion spawnRot = transform.rotation;
            // Spawn points are used in turn: with three points, shots come from 0, 1, 2, then 0
            // again.
            if (MissileOuter.Length > 0)
            {
                spawnRot = MissileOuter[currentOuter].transform.rotation;
                spawnPos = MissileOuter[currentOuter].transform.position;
            }
            if (MissileOuter.Length > 0)
            {
                currentOuter += 1;
                if (currentOuter >= MissileOuter.Length)
                {
                    currentOuter = 0;
                }
            }
            if (Muzzle)
            {
                GameObject muzzle = (GameObject)Instantiate(Muzzle, spawnPos, spawnRot);
                muzzle.transform.parent = transform;
                Destroy(muzzle, MuzzleLifeTime);
                // With three points and currentOuter already wrapped to 0, (0 + 3 - 1) % 3 gives
                // 2, the point just used.
                if (MissileOuter.Length > 0)
                {
                    // currentOuter has moved on already; the muzzle stays on the point it spawned at.
                    muzzle.transform.parent = MissileOuter[(currentOuter + MissileOuter.Length - 1) % MissileOuter.Length].transform;
                }
            }

            for (int i = 0; i < NumBullet; i++)
            {
                if (Missile)
                {
                    // Each axis gets a random offset in plus or minus Spread/100, so with Spread 1
                    // up to 0.01 is added to the unit forward vector before use.
                    Vector3 spread = new Vector3(Random.Range(-Spread, Spread), Random.Range(-Spread, Spread), Random.Range(-Spread, Spread)) / 100;
                    Vector3 forward = transform.forward + spread;
                    Vector3 target_direction = Vector3.zero;

                    //take the crosshair rays
                    Ray ray = Camera.main.ScreenPointToRay (new Vector3 (screen_width_mid, screen_height_mid, 0));
                    // Real missiles are spawned when no player bullet prefab is set or when this
                    // is a rocket launcher; otherwise the player bullet prefab is used.
                    if (player_bullet == null || is_rocket_launcher)
                                {
                        //spawn an actual rocket for player
                        //if player is spawning a rocket, if not making sure
                        //the units spawned are things not rocket. this script is universal.
                        GameObject MyClone = (GameObject)Instantiate(Missile, spawnPos, spawnRot);
                        if (MyClone.GetComponent<DamageBase>())
                        {
                            MyClone.GetComponent<DamageBase>().Owner = Owner;
                        }
                        if (MyClone.GetComponent<WeaponBase>())
                        {
                            MyClone.GetComponent<WeaponBase>().Owner = Owner;
                            MyClone.GetComponent<WeaponBase>().Target = target;

                        }

                        MyClone.transform.forward = forward;
                        // The missile first takes the owner's velocity, so the pushing force adds
                        // to the owner's motion instead of starting from rest.
                        if (RigidbodyProjectile && MyClone.GetComponent<Rigidbody>())
                        {
                            if (Owner != null && Owner.GetComponent<Rigidbody>())
                            {
                                MyClone.GetComponent<Rigidbody>().velocity = Owner.GetComponent<Rigidbody>().velocity;
                            }
                            MyClone.GetComponent<Rigidbody>().AddForce(forward * ForceShoot);
                        }
                    }
                    else
                    {
                        //spawn a bullet
                        GameObject bullet = (GameObject)Instantiate(player_bullet, spawnPos, spawnRot);
                        player_bullet_mover script = bullet.GetComponent<player_bullet_mover>();
                        if (target_direction != Vector3.zero)
                        {
                            script.target = target_direction;
                        }
                        else
                        {
                            // During overheat the bullet is still spawned, but its target point is
                            // not assigned.
                            if(!isCoolDown)
                            {
                                script.target = (transform.position + transform.forward * 150f);
                            }
                            
                            print("playerBullet");
                            // Each player bullet adds one, even while cooling down; Update starts
                            // the overheat once this reaches 100.
                            Counter += 1;
                        }
                    }
                }
            }
            if (SoundGun.Length > 0 && audio && !GameManager1.isSoundMute)
            {
                // A random clip from SoundGun is picked for each volley.
                audio.PlayOneShot(SoundGun[Random.Range(0, SoundGun.Length)]);
            }
            nextFireTime += FireRate;
        }
    }

    /// <summary>
    /// Adds to the remaining rockets without any upper limit and keeps the GUI counter in step when
    /// the GUI was found in Start.
    /// </summary>
    public void increase_rockets(int inc_number)
    {
        rockets_remaining += inc_number;
        if (gui_script != null)
        {
            gui_script.rocket_remaining = rockets_remaining;
        }
    }

    /// <summary>
    /// Index of the spawn point for the next shot, always kept below MissileOuter.Length.
    /// </summary>
    int currentOuter = 0;
    /// <summary>
    /// Hides the steam effect after the same 5 seconds that cooldown waits.
    /// </summary>
    public IEnumerator removeEffect()
    {
        yield return new WaitForSeconds(5f);
        SteamEffect.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// After 5 seconds clears the overheat state: resets Counter so Update stops the overheat
    /// branch, restores the timer, hides the text, and turns the audio and heat sound back to their
    /// normal state.
    /// </summary>
    public IEnumerator cooldown()
    {
        yield return new WaitForSeconds(5f);
        isCoolDown = false;
        Counter = 0;
        print("cool donw " + isCoolDown);
        coolDownTimer = 5f;
        coolDownText.enabled = false;
        GetComponent<AudioSource>().enabled = true;
        heatsound.SetActive(false);
    }
}
