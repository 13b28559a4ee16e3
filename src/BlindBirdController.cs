/*
 * Controls the bird that ActionsHandler works with: input calls Do_Flap, which either keeps the
 * bird frozen while the pause button is non-interactable or clears the tap-to-flap prompt and
 * queues a flap. FixedUpdate applies that flap as a diagonal force. The sprite angle follows
 * vertical speed, and animator state is set through Do_Animation. On the first crash it destroys
 * the LevelGUI object, plays a crash sound and after 1.5 seconds asks ActionsHandler for the
 * failure menu.
 */
using UnityEngine;

public class BlindBirdController : MonoBehaviour {
    // Flapping vars
    
    public Vector2 jumpForce = new Vector2(250, 250);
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
    
    public bool goodMode = false;

    //Tap To Flap
    public bool isTapToFlapShown = false;
    
    //ShowMenu
    private float timer;
    private bool isShowMenu = false;

    //Animation
	private Animator animator;


    void Start()
	{
	    // The body starts kinematic, so gravity waits until the tap-to-flap branch in Do_Flap
	    // makes it dynamic.
	    Rigidbody2D rigid = gameObject.GetComponent<Rigidbody2D>();
        rigid.isKinematic = true;

        //Request interstitial
		IntializationsManager.RequestInterstitial();

        animator = transform.GetComponentInChildren<Animator>();
        if (animator == null) {
            Debug.LogError("Didn't find animator!");
        }
        audioplayer = gameObject.GetComponent<AudioSource>();

        
	}
    

	void Update()
	{
        if (isShowMenu) {
            if (timer > 1.5) {
                isShowMenu = false;
				// ShowMenuAfterDead disables this component, so Update and FixedUpdate stop
				// running from then on.
				ActionsHandler actionhandler = GameObject.Find("LevelManager").GetComponent<ActionsHandler>();
				actionhandler.ShowMenuAfterDead ();
            }
            else {
                timer += Time.deltaTime;
            }
            return;
        }

        if (dead) { //Wait until death animation is done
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
                Do_Flap();
            }
            else if (Input.touchCount > 0) {
                Touch touch = Input.touches[0];
                
                if (touch.phase == TouchPhase.Began ) {
                    Do_Flap();
                }
            }
        }
	}

    void Do_Flap() {
        UnityEngine.UI.Button pauseButton = GameObject.Find("PauseGameButton").GetComponent<UnityEngine.UI.Button>();
        // A non-interactable pause button is the paused state set by ActionsHandler.PauseTheGame.
        // A tap then re-freezes the body and disables this controller instead of flapping, until
        // ResumeTheGame makes the button interactable and ShowTapToFlap enables the controller
        // again.
        if (!pauseButton.interactable) {
            //Game is paused, so keep the physics stopped
            Rigidbody2D rbody = gameObject.GetComponent<Rigidbody2D>();
            rbody.isKinematic = true;

            enabled = false;
        }
        else {
            if (isTapToFlapShown) {
                isTapToFlapShown = false;
                GameObject tapToFlap = GameObject.FindGameObjectWithTag("TapToFlap");
                tapToFlap.SetActive(false);
                gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            }
            
            Do_Animation(BirdState.Fly);
            didFlap = true;
        }
    }

	void FixedUpdate ()
	{
	    if (dead)
	        return;

        Rigidbody2D rigid = gameObject.GetComponent<Rigidbody2D>();

        // If flap was set in the last frame, add the force to the bird. 
        if (didFlap) {
            // Velocity is zeroed so each flap gives the same push, 250 right and 250 up, whatever
            // the previous motion.
            rigid.velocity = Vector2.zero; //Reset all forces
            rigid.AddForce(jumpForce);
            
            // Assigning the clip and calling Play restarts the flap sound on each applied flap.
            audioplayer.clip = FlapSound; //On flap
            audioplayer.Play();
        }

        // didFlap is not cleared after the force. Velocity was just zeroed and the force only acts
        // in the physics step, so y reads 0 here and the last else clears it.
        if (rigid.velocity.y > 0) {
                float angle = Mathf.Lerp(0, 0, rigid.velocity.y / 8);
                transform.rotation = Quaternion.Euler(0, 0, angle);
        }
        else if (rigid.velocity.y < -.1) {
            didFlap = false; //Don't allow to free-fly
            Do_Animation(BirdState.Idle);
            // Fall speed maps to tilt: at -6 the angle is -80 degrees, and from -12 down Lerp
            // clamps it at -160.
            float angle2 = Mathf.Lerp(0, -160, -rigid.velocity.y / 12);
            transform.rotation = Quaternion.Euler(0, 0, angle2);
        }
        else {
            didFlap = false;
        }

	    
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (goodMode) {
            return;
        }

        if (collision.gameObject.tag == "Topfloor")
        {
            return;
        }

		// Any counted collision removes the in-level GUI tagged LevelGUI before the failure menu.
		GameObject levelGui = GameObject.FindGameObjectWithTag("LevelGUI");
		if (levelGui != null) {
			Destroy (levelGui);
		}

        Do_Animation(BirdState.Die);

        if (!dead) {
            //Handle ShowMenu
            timer = 0;
            isShowMenu = true;
            dead = true;
            isDieSoundPlayied = false;

            // Bricks plays the ground sound; any other tag plays the pipe sound.
            if (collision.gameObject.tag != "Bricks")
            {
                audioplayer.PlayOneShot(PipeShockSound);
            }
            else if (collision.gameObject.tag == "Bricks")
            {
                audioplayer.PlayOneShot(GroundShockSound);
            }
        } else { //Double collision free-fall
            // Later collisions while already dead play DieSound once, and only when the source is
            // silent.
            if (!audioplayer.isPlaying & !isDieSoundPlayied) {
                audioplayer.PlayOneShot(DieSound);
                isDieSoundPlayied = true;
            }
        }
        // This is reset on every collision, so each bounce delays the restart tap by another half
        // second.
        deathCooldown = 0.5f; //Count  delay until death animation
    }

    void Do_Animation(BirdState birdState) {
        // All triggers are cleared first, so one left unconsumed from an earlier call can't fire
        // after the state now requested.
        animator.ResetTrigger("DoIdle");
        animator.ResetTrigger("DoFly");
        animator.ResetTrigger("DoDie");

        switch (birdState) {
            case BirdState.Idle:
                animator.SetTrigger("DoIdle");
                break;
            case BirdState.Fly:
                animator.SetTrigger("DoFly");
                break;
            case BirdState.Die:
                animator.SetTrigger("DoDie");
                break;
        }
    }
}
