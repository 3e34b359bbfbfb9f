/*
 * Drives the player character: UI pointer callbacks set movement flags and start jumps, hits and
 * kicks, FixedUpdate turns those flags into Rigidbody2D velocity and checks the ground, and
 * animation events release the attack locks. stateAttack is the shared state most inputs check;
 * once it is Die, movement and attack inputs are ignored, and trigger contacts use it to pick the
 * impact sound, blood effect and combo points. Enemy attacks subtract health through the
 * CanvasController and either knock the player back or kill them, and Continue revives the player
 * after a short effect.
 */
using UnityEngine;
using System.Collections;

public class Play : MonoBehaviour {

	public float speedH;
	public float speedV;

	private Transform tranPlayer;
	private Rigidbody2D rigidPlayer;
	private Animator animPlayer;

	private bool isLeftPointerDown;
	private bool isRightPointerDown;
	private bool isTopPointerDown;

	private bool isCompo;

	/// <summary>
	/// canJump follows the ground ray in FixedUpdate, while canHit and canKick are cleared by an
	/// attack and set again only by the EndHit and EndKick animation events.
	/// </summary>
	private bool canJump = true;
	private bool canHit = true;
	private bool canKick = true;

	/// <summary>
	/// Time of the last kick and the position in the kick chain, used to pick the next kick
	/// animation.
	/// </summary>
	private float timeCountForKick;
	private int numKickSequent;

	private float timeCountForHit;
	private int numHitSequent;

	private PoolingController poolingController;
	private CanvasController canvasController;
	private Bg bg;

	/// <summary>
	/// X position at the previous physics step; it starts at 0, so the first delta sent to the
	/// background is the whole starting x.
	/// </summary>
	private float xPlayer;

	public Transform tranEffectJumpKick;
	public Transform tranEffectHit;
	public Transform tranEffectKick;

	private StatePlayer stateAttack;

	public TypePlayer typePlayer;

	private IMusicController musicController;

	public GameObject effectContinue;

	void Start () {
		stateAttack = StatePlayer.Else;

		tranPlayer = gameObject.transform;
		rigidPlayer = gameObject.GetComponent<Rigidbody2D>();
		animPlayer = gameObject.GetComponent<Animator>();

		rigidPlayer.AddForce(new Vector2(0,-5),ForceMode2D.Impulse);

		// Collaborators are found by tag, so each tagged object must exist at Start and carry the
		// component, or the later calls throw.
		bg = GameObject.FindGameObjectWithTag("Bg").GetComponent<Bg>();

		GameObject goControllerGame = GameObject.FindGameObjectWithTag("GameController");
		poolingController = goControllerGame.GetComponent<PoolingController>();
		canvasController = goControllerGame.GetComponent<CanvasController>();

		musicController = GameObject.FindGameObjectWithTag("MusicController").GetComponent<IMusicController>();
	}

	void FixedUpdate()
	{
		UpdateAnimation();

		// Left is tested first, so holding both directions moves left.
		if(isLeftPointerDown)
		{
			rigidPlayer.velocity = new Vector2(-speedH,rigidPlayer.velocity.y);

		}
		else if(isRightPointerDown)
		{
			rigidPlayer.velocity = new Vector2(speedH,rigidPlayer.velocity.y);
		
		}
		else
		{
			// With no direction held and not dead, horizontal speed drops by 2 per physics step
			// toward zero: 5 becomes 3, then 1, then 0 rather than -1.
			if(stateAttack != StatePlayer.Die)
			{
				
				if(rigidPlayer.velocity.x > 0)
				{
					if(rigidPlayer.velocity.x -2 > 0)
					{
						rigidPlayer.velocity = new Vector2(rigidPlayer.velocity.x - 2,rigidPlayer.velocity.y);
					}
					else
					{
						rigidPlayer.velocity = new Vector2(0,rigidPlayer.velocity.y);
					}
					
				}
				else if(rigidPlayer.velocity.x <0)
				{
					if(rigidPlayer.velocity.x + 2 < 0)
					{
						rigidPlayer.velocity = new Vector2(rigidPlayer.velocity.x +2,rigidPlayer.velocity.y);
					}
					else
					{
						rigidPlayer.velocity = new Vector2(0,rigidPlayer.velocity.y);
					}
				}

			}
			
		}

		// Sends the horizontal distance moved since the last step to the background, then stores
		// the new x for the next step.
		bg.BgGo(tranPlayer.position.x - xPlayer);
		xPlayer = tranPlayer.position.x;

		// A 0.1 ray down on the Ground layer: on ground the jump-kick flag clears and jumping is
		// allowed; in the air, each falling step adds a small extra downward impulse.
		RaycastHit2D hit = Physics2D.Raycast(tranPlayer.position, Vector2.down, 0.1f, 1 << LayerMask.NameToLayer("Ground"));
		if (hit.collider != null)
		{
			animPlayer.SetBool("isJumpKick",false);
			canJump = true;
		}
		else{
			if(rigidPlayer.velocity.y < 0)
			{
				rigidPlayer.AddForce(new Vector2(0,-0.15f),ForceMode2D.Impulse);
			}
			canJump = false;

		}
	}

	/// <summary>
	/// Runs at the start of FixedUpdate, before the ground check, so Grounded reflects the previous
	/// step's ray.
	/// </summary>
	private void UpdateAnimation()
	{
		animPlayer.SetBool("Grounded",canJump);
		animPlayer.SetFloat("Speed",Mathf.Abs(rigidPlayer.velocity.x));
	}

	public void LeftPointerDown()
	{
		if(stateAttack == StatePlayer.Die)
		{
			return;
		}
		isLeftPointerDown = true;
		// The sign of scale x stores facing (negative is left); Hit and Kick read it to pick their
		// push direction.
		tranPlayer.localScale = new Vector2(-1.3f,1.3f);
	}

	public void LeftPointerUp()
	{
		isLeftPointerDown =false;
	}

	public void RightPointerDown()
	{
		if(stateAttack == StatePlayer.Die)
		{
			return;
		}
		isRightPointerDown = true;
		tranPlayer.localScale = new Vector2(1.3f,1.3f);

	}

	public void RightPointerUp()
	{
		isRightPointerDown = false;
	}

	public void TopPointerDown()
	{
		
		if(stateAttack == StatePlayer.Die)
		{
			return;
		}
		if(canJump)
		{
			musicController.PlayMusic(KindMusic.PlayerJump);
			stateAttack = StatePlayer.Jump;
			// Velocity is cleared first so every jump gets the same impulse; the x passed to
			// AddForce is then 0, so the jump goes straight up.
			rigidPlayer.velocity = Vector2.zero;
			rigidPlayer.AddForce(new Vector2(rigidPlayer.velocity.x, speedV), ForceMode2D.Impulse);
			animPlayer.SetTrigger("Jump");
		}
	}

	public void Hit()
	{
		if(stateAttack == StatePlayer.Die)
		{
			return;
		}
		// A longer 0.4 ray than in FixedUpdate: with no ground that close the press becomes a jump
		// kick, without checking canHit.
		RaycastHit2D hitGround = Physics2D.Raycast(tranPlayer.position, Vector2.down, 0.4f, 1 << LayerMask.NameToLayer("Ground"));
		if (hitGround.collider == null)
		{
			musicController.PlayMusic(KindMusic.PlayerThreatened);
			stateAttack = StatePlayer.JumpKick;
			animPlayer.SetBool("isJumpKick",true);
			return;
		}
		if(canHit)
		{
			musicController.PlayMusic(KindMusic.PlayerThreatened);
			stateAttack = StatePlayer.Hit;
			// A hit more than 0.6 s after the last one, or right after a TypeHit 1, plays TypeHit
			// 0 and resets the count; otherwise TypeHit 1. Quick presses alternate 0, 1, 0, 1.
			float timeSubpractical = Time.time - timeCountForHit;
			if(timeSubpractical > 0.6f || numHitSequent == 1)
			{
				animPlayer.SetInteger("TypeHit",0);
				numHitSequent = 0;
			}
			else
			{
				animPlayer.SetInteger("TypeHit",1);
				numHitSequent++;

			}
			timeCountForHit = Time.time;
			animPlayer.SetBool("CanHit",true);
			canHit = false;
			// After stopping the body, a small force pushes it forward in the facing direction.
			if(tranPlayer.localScale.x > 0)
			{
				rigidPlayer.velocity = Vector2.zero;
				rigidPlayer.AddForce(new Vector2(120,0),ForceMode2D.Force);
			}
			else
			{
				rigidPlayer.velocity = Vector2.zero;
				rigidPlayer.AddForce(new Vector2(-120,0),ForceMode2D.Force);
			}
		}
		
	}

	public void Kick()
	{
		
		if(stateAttack == StatePlayer.Die)
		{
			return;
		}
		RaycastHit2D hitGround = Physics2D.Raycast(tranPlayer.position, Vector2.down, 0.4f, 1 << LayerMask.NameToLayer("Ground"));
		if (hitGround.collider == null)
		{
			musicController.PlayMusic(KindMusic.PlayerThreatened);
			stateAttack = StatePlayer.JumpKick;
			animPlayer.SetBool("isJumpKick",true);
			return;
		}
		if(canKick)
		{
			musicController.PlayMusic(KindMusic.PlayerThreatened);
			stateAttack = StatePlayer.Kick;
			float timeSubpractical = Time.time - timeCountForKick;
			// A kick more than 0.6 s after the last one, or after the third step, plays TypeKick 1
			// and resets the count; quick follow-ups play 0 then 2, so rapid kicks run 1, 0, 2, 1,
			// 0, 2.
			if(timeSubpractical > 0.6f || numKickSequent == 2)
			{
				animPlayer.SetInteger("TypeKick",1);
				numKickSequent = 0;
			}
			else
			{
				if(numKickSequent == 0)
				{
					animPlayer.SetInteger("TypeKick",0);
				}
				else{

					animPlayer.SetInteger("TypeKick",2);
				}
				numKickSequent++;
			}
			timeCountForKick = Time.time;
			animPlayer.SetBool("CanKick",true);
			canKick = false;
			if(tranPlayer.localScale.x > 0)
			{
				rigidPlayer.velocity = Vector2.zero;
				rigidPlayer.AddForce(new Vector2(120,0),ForceMode2D.Force);
			}
			else
			{
				rigidPlayer.velocity = Vector2.zero;
				rigidPlayer.AddForce(new Vector2(-120,0),ForceMode2D.Force);
			}
		}
	}

	public void Compo()
	{
		stateAttack = StatePlayer.Compo;
		animPlayer.SetTrigger("Compo");
		musicController.PlayMusic(KindMusic.PlayerCompoPrepare);
	}

	/// <summary>
	/// Launches straight up with the jump impulse, since velocity.x is read after velocity was
	/// cleared.
	/// </summary>
	public void TriggerCompo()
	{
		musicController.PlayMusic(KindMusic.PlayerCompoExplosion);
		rigidPlayer.velocity = Vector2.zero;
		rigidPlayer.AddForce(new Vector2(rigidPlayer.velocity.x, speedV), ForceMode2D.Impulse);
	}

	public void TriggerEndCompo()
	{
		// Pushes down with half the jump impulse and leaves the combo state.
		rigidPlayer.AddForce(new Vector2(rigidPlayer.velocity.x, -speedV/2), ForceMode2D.Impulse);
		stateAttack = StatePlayer.Else;
	}



	#region Event Animation

	/// <summary>
	/// The Trigger methods clear the animator flag that started an attack so it does not replay;
	/// the End methods reopen the matching lock and return to Else.
	/// </summary>
	public void TriggerHit()
	{
		animPlayer.SetBool("CanHit",false);
	}

	public void EndHit()
	{
		
		canHit = true;
		stateAttack = StatePlayer.Else;
	}

	public void TriggerKick()
	{
		animPlayer.SetBool("CanKick",false);
	}

	public void EndKick()
	{
		canKick = true;
		stateAttack = StatePlayer.Else;
	}

	public void TriggerJumpKick()
	{
		animPlayer.SetBool("isJumpKick",false);
	}

	public void EndJump()
	{
		stateAttack = StatePlayer.Else;
	}

	#endregion

	#region That is event collider

	void OnCollisionEnter2D(Collision2D coll)
	{
		// Each ground contact places a pooled shattered-ground effect and a smoke effect at the
		// player, activating them after positioning.
		if(coll.gameObject.tag == "Ground")
		{
			GameObject shatteredGround = poolingController.GetGoPooling(TypePooling.ShatteredGround);
			shatteredGround.transform.position = tranPlayer.position;
			shatteredGround.SetActive(true);

			GameObject smokePlayer = poolingController.GetGoPooling(TypePooling.SmokeHitPlayer);
			smokePlayer.transform.position = tranPlayer.position;
			smokePlayer.SetActive(true);
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		string tag = coll.gameObject.tag;
		if(tag == "Enemy")
		{
			// close music threatened
			musicController.StopMusic(KindMusic.PlayerThreatened);
			// The Threatened sound started by the attack is stopped first; only in Hit, Kick or
			// JumpKick state does touching an enemy draw blood and add 2 combo points.
			if(stateAttack == StatePlayer.JumpKick)
			{
				musicController.PlayMusic(KindMusic.PlayerCollJumpKick);
				// play particle collisiton blood
				coll.gameObject.GetComponent<IBloodEnemy>().SetBloodEnemy(1,stateAttack,tranEffectJumpKick.position);
				canvasController.AddCompo(2);
			}
			else if(stateAttack == StatePlayer.Kick)
			{
				musicController.PlayMusic(KindMusic.PlayerCollKick);
				coll.gameObject.GetComponent<IBloodEnemy>().SetBloodEnemy(1,stateAttack,tranEffectKick.position);
				canvasController.AddCompo(2);
			}
			else if(stateAttack == StatePlayer.Hit)
			{
				musicController.PlayMusic(KindMusic.PlayerCollHit);
				coll.gameObject.GetComponent<IBloodEnemy>().SetBloodEnemy(1,stateAttack,tranEffectHit.position);
				canvasController.AddCompo(2);
			}
		}
		else if(tag == "Enemy Attack")
		{
			// MinusBlood(7) returns the health left; the attacking collider sits two levels under
			// the enemy root, whose EnemyControl and facing are used.
			float blood = canvasController.MinusBlood(7);
			Transform tranParentEnemy = coll.transform.parent.parent.transform;

			EnemyControl enemyControl = tranParentEnemy.GetComponent<EnemyControl>();
			
			enemyControl.SoundVsEffectCollPlayer();
			
			// Still alive: a knockback of 15 in the enemy's facing direction, set directly as
			// velocity.
			if(blood >0)
			{
				musicController.PlayMusic(KindMusic.PlayerBeAttacked);
				// play anim beAttacked
				animPlayer.SetTrigger("BeAttacked");
				// Impulse player when be attacked
				Vector2 vecForce;
				if(tranParentEnemy.localScale.x > 0)
				{
					vecForce = new Vector2(15,0);
				}
				else
				{
					vecForce = new Vector2(-15,0);
				}
				
				rigidPlayer.velocity = Vector2.zero;
				rigidPlayer.velocity = vecForce;
			}
			else
			{
				// The Die check runs death once even if more attack triggers arrive; held
				// directions are cleared so FixedUpdate neither steers nor slows the body while
				// the death force throws it.
				if(stateAttack != StatePlayer.Die)
				{
					isLeftPointerDown = false;
					isRightPointerDown = false;
					
					rigidPlayer.velocity = Vector2.zero;
					stateAttack = StatePlayer.Die;
					musicController.PlayMusic(KindMusic.PlayerDeath);
					// play anim die
					animPlayer.SetBool("isDie",true);
					
					Vector2 vecForce;
					if(tranParentEnemy.localScale.x > 0)
					{
						vecForce = new Vector2(300,100);
					}
					else
					{
						vecForce = new Vector2(-300,100);
					}
					rigidPlayer.AddForce(vecForce,ForceMode2D.Force);
				}
				
			}

		}
	}

	public StatePlayer GetStateAttack()
	{
		return stateAttack;
	}

	public TypePlayer GetTypePlayer()
	{
		return typePlayer;
	}

	#endregion

	public void Continue()
	{
		StartCoroutine(JumpRevival());
	}

	/// <summary>
	/// Shows the continue effect for 1.5 s, then clears the death pose, pushes the player up and
	/// refills health to the maximum; stateAttack is not changed here.
	/// </summary>
	IEnumerator JumpRevival()
	{
		GameObject effect = Instantiate(effectContinue,tranPlayer.position,Quaternion.identity);
		yield return new WaitForSeconds(1.5f);
		Destroy(effect);
		// play anim jump revival
		animPlayer.SetTrigger("Jump");
		animPlayer.SetBool("isDie",false);
		// add force
		rigidPlayer.AddForce(new Vector2(rigidPlayer.velocity.x, speedV), ForceMode2D.Impulse);
		// add blood player
		canvasController.AddBlood(CanvasController.BLOOD_MAX);
	}
}
