/*
 * Drives a tapped-to-fly bird: Update turns a key, click or touch start into a pending flap flag,
 * and FixedUpdate turns that flag into a velocity reset plus an upward force, tilting the sprite
 * with iTween. A collision with anything but Topfloor marks the bird dead, plays a crash sound and
 * starts a 1.5 second timer, after which ActionsHandler shows the failure menu. Only then does the
 * death cooldown run, and after it a tap reloads the current level.
 */
using UnityEngine;

public class BirdController : MonoBehaviour {

    // Flapping vars
    public Animator animator;
    public float flapSpeed = 400f;
    public float forwardSpeed = 5f;
    public Vector2 jumpForce = new Vector2(0, 300); 
    private bool didFlap = false;

    // Audio vars
    public AudioClip FlapSound;
    public AudioClip PipeShockSound;
    public AudioClip GroundShockSound;
    public AudioClip DieSound;
	private AudioSource audioplayer;
    
    //Dying
    public bool dead = false;
    private float deathCooldown;
    private bool isDieSoundPlayied = false; //Just for play dieSound only once
    
    public bool godMode = false;

    //Tap To Flap
    public bool isTapToFlapShown = false;
    
    //ShowMenu
    private float timer;
    private bool isShowMenu = false;

	// Use this for initialization
	void Start () {
        animator = transform.GetComponentInChildren<Animator>();
        if (animator == null) {
            Debug.LogError("Didn't find animator!");
        }
		audioplayer = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        // While the menu delay runs, all input is ignored; timer grows by frame time, so at 60 fps
        // it passes 1.5 after about 90 frames.
        if (isShowMenu) {
            if (timer > 1.5) {
                isShowMenu = false;
				ActionsHandler actionhandler = GameObject.Find("LevelManager").GetComponent<ActionsHandler>();
				actionhandler.ShowMenuAfterDead();
            }
            else {
                timer += Time.deltaTime;
            }
            return;
        }

        if (dead) { //Wait until death animation is done
            // The countdown starts only after the menu has been shown, so with the 0.5 second
            // cooldown a restart tap is accepted about 2 seconds after the crash.
            deathCooldown -= Time.deltaTime;
            if (deathCooldown <= 0) {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                    Application.LoadLevel(Application.loadedLevel);
                    dead = false;
                }
                else if (Input.touchCount > 0) {
                    Touch touch = Input.touches[0];
                    if (touch.phase == TouchPhase.Began) {
                        Application.LoadLevel(Application.loadedLevel);
                        dead = false;
                    }
                }
            }
        }
        else {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                // The first tap after the prompt also removes it and hands the body back to
                // gravity before flapping.
                if (isTapToFlapShown) {
                    isTapToFlapShown = false;
					GameObject tapToFlap = GameObject.FindGameObjectWithTag("TapToFlap");
					tapToFlap.SetActive(false);
                    gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                }

				// The flap sound is skipped while any clip on this source is still playing,
				// including crash sounds.
				if (!audioplayer.isPlaying) {
					audioplayer.PlayOneShot(FlapSound);
				}
                
                didFlap = true;
            }
            else if (Input.touchCount > 0) {
                Touch touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began) {
                    if (isTapToFlapShown) {
                        isTapToFlapShown = false;
						GameObject tapToFlap = GameObject.FindGameObjectWithTag("TapToFlap");
                        tapToFlap.SetActive(false);
                        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                    }
                    else {
                        
                    }

					if (!audioplayer.isPlaying) {
						audioplayer.PlayOneShot(FlapSound);
					}
                    didFlap = true;
                }
            }


        }
	}

	void FixedUpdate ()
	{
	    if (dead)
	        return;

        // If flap was set in the last frame, add the force to the bird. 
        if (didFlap) {
            Rigidbody2D rigid = gameObject.GetComponent<Rigidbody2D>();
            // Zeroing velocity first makes every flap give the same lift, however fast the bird
            // was falling.
            rigid.velocity = Vector2.zero;
            rigid.AddForce(jumpForce);


            animator.SetTrigger("Fly");
            didFlap = false;
        }

        if (GetComponent<Rigidbody2D>().velocity.y > 0) {
            iTween.RotateTo(gameObject, new Vector3(0, 0, 0), .5f);
            animator.SetTrigger("Fly");
        }
        else if (GetComponent<Rigidbody2D>().velocity.y < -3) {
            didFlap = false; //Don't allow to free-fly
            // Only a fall faster than 3 units per second starts the slow 3 second nose-down turn;
            // slower drops keep the last tilt.
            iTween.RotateTo(gameObject, new Vector3(0, 0, -120), 3f);
            animator.SetTrigger("Idle");
        }

	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (godMode)
        {
            return;
        }

        if (collision.gameObject.tag == "Topfloor")
        {
            return;
        }

        // The Die trigger fires on every counted collision, including bounces after death.
        animator.SetTrigger("Die");

        if (!dead) {
            Debug.Log("Die: " + collision.gameObject.tag);
            
            //Handle ShowMenu
            timer = 0;
            isShowMenu = true;
            dead = true;
            isDieSoundPlayied = false;
            
			// Any tag except Bricks counts as a pipe hit.
			if (collision.gameObject.tag != "Bricks") {
				audioplayer.PlayOneShot(PipeShockSound);
			} else if (collision.gameObject.tag == "Bricks") {
				audioplayer.PlayOneShot(GroundShockSound);
			}
        } else { //Double collision free-fall
            // Later collisions while dead play DieSound once, and only when the source is silent.
            if (!audioplayer.isPlaying & !isDieSoundPlayied) {
				audioplayer.PlayOneShot(DieSound);
                isDieSoundPlayied = true;
            }
        }
        // Every collision restarts the cooldown, so each bounce of the falling body pushes back
        // the restart tap.
        deathCooldown = 0.5f; //Count  delay until death animation


    }
}
