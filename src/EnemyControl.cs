using UnityEngine;
using System.Collections;

/// <summary>
/// Zombie behaviour: walks toward the player, attacks at random when close, takes hits and dies
/// through animation events.
/// </summary>
public class EnemyControl : MonoBehaviour, IBloodEnemy  {

	public TypeEnemy typeEnemy;
	// Tham số cơ bản của zombie
	public float SPEED_V;
	public float distanceToStop;
	private int bloodStart;
	private int blood;
	// blood in health bar
	public GameObject goBlood;
	private Transform tranBlood;
	private SpriteRenderer spriteBlood;
	public Sprite[] colorBlood;
	private int indexIntelligent;
	// trạng thái có thể bị đánh hay không (khi bị choáng do bị đánh thì không)
	private bool playerCanAttack;
	private bool playerCompo;
	private GameObject player;
	private Transform tranPlayer;
	private Play scriptPlayer;
	private Transform tranEnemy;
	private Rigidbody2D rigidEnemy;
	private Animator animEnemy;
	private Collider2D collEnemy;
	private PoolingController poolingController;
	private CanvasController canvasController;
	private ManagerEnemy managerEnemy;
	private bool canSmokeInGround;
	public GameObject collWithGround;
	private Transform tranTree;
	private PhysicsMaterial2D materia2DBounce;
	private StateEnemyAttack stateEnemyAttack;
	public AudioClip[] clipEnemy;
	private AudioSource[] audioEnemys;
	public Transform tranPosKnock;

	private static float FORCE_BE_ATTACKED_X=150f;
	private static float FORCE_BE_ATTACKED_Y=50f;
	private GameObject effectDieEnemy;
	private static int indexLayerDie;
	private float howBig;
	public static float SCALE_DEFAULT = 1.3f;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		tranPlayer = player.transform;
		scriptPlayer = player.GetComponent<Play>();

		rigidEnemy = gameObject.GetComponent<Rigidbody2D>();
		collEnemy = gameObject.GetComponent<Collider2D>();

		animEnemy = gameObject.GetComponent<Animator>();
		audioEnemys = gameObject.GetComponents<AudioSource>();

		materia2DBounce = collEnemy.sharedMaterial;

		tranTree = GameObject.FindGameObjectWithTag("Tree").transform;

		GameObject goGameController = GameObject.FindGameObjectWithTag("GameController");
		poolingController = goGameController.GetComponent<PoolingController>();
		canvasController = goGameController.GetComponent<CanvasController>();
		managerEnemy = goGameController.GetComponent<ManagerEnemy>();
	}
	
	/// <summary>
	/// Called after Instantiate, before Start runs, so transform caches are filled here on first
	/// use.
	/// </summary>
	public void Init(PosAppear posAppear, int bloodEnemy, int _indexIntelligent, float _howBig)  {
		if(tranEnemy == null) {
			tranEnemy = gameObject.transform;
			tranBlood = goBlood.transform;
			spriteBlood = goBlood.GetComponent<SpriteRenderer>();
		}
		// Định nghĩa các tham số
		playerCanAttack = true;
		bloodStart = bloodEnemy;
		blood = bloodEnemy;
		SetColorForBlood(blood);
		goBlood.SetActive(true);
		tranBlood.localScale = new Vector2(1, 0.5f);
		howBig = _howBig;
		indexIntelligent = _indexIntelligent;

		// Gọi tham số đầu tiên
		if(posAppear == PosAppear.Left)
			tranEnemy.localScale = new Vector2(howBig, howBig);
		else 
			tranEnemy.localScale = new Vector2(-howBig, howBig);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Only health values 2, 4 and 6 pick a bar colour; any other value keeps the current sprite.
	/// </summary>
	private void SetColorForBlood(int blood) {
		switch(blood) {
		case 2:
			spriteBlood.sprite = colorBlood[0];
			break;
		case 4:
			spriteBlood.sprite = colorBlood[1];
			break;
		case 6:
			spriteBlood.sprite = colorBlood[2];
			break;
		}
	}

	/// <summary>
	/// Runs every frame: chase, facing, ground check and the attack roll.
	/// </summary>
	void LateUpdate () {
		float diff = tranEnemy.position.x - tranPlayer.position.x;
		// ----- Check mach more zombie and zombie stick
		if(Mathf.Abs(diff) > distanceToStop && playerCanAttack 
		   && scriptPlayer.GetStateAttack() != StatePlayer.Die) {
			if(diff > 0) 
				rigidEnemy.velocity = new Vector2(-SPEED_V, rigidEnemy.velocity.y);
			else 
				rigidEnemy.velocity = new Vector2(SPEED_V, rigidEnemy.velocity.y);
		}
		// ----- end check mach more zombie and zombie stick 
		// ----- Thay doi huong di chuyen
		if(diff > 0) {
			// Negative x scale faces the zombie left toward a player on its left.
			tranEnemy.localScale = new Vector2(-howBig, howBig);
		} else {
			tranEnemy.localScale = new Vector2(howBig, howBig);
		}
		// ----- end Thay đổi hướng đi chuyển

		// ----- check Ground ---- 
		RaycastHit2D hitLowGround = Physics2D.Raycast (tranEnemy.position, Vector2.down, 0.05f, 1 << LayerMask.NameToLayer("Ground"));
		if(hitLowGround.collider != null) animEnemy.SetBool("isGround", true);
		else animEnemy.SetBool("isGround",false);
		// ----- end check Ground ---- 

		// ----- check speed ----
		animEnemy.SetFloat("speed",Mathf.Abs(rigidEnemy.velocity.x));
		// ----- end check speed ---

		// ---- thông mình ---- 
		if(Mathf.Abs(diff) < distanceToStop) {
			int random = UnityEngine.Random.Range(0,100);
			if(random < indexIntelligent && scriptPlayer.GetStateAttack() != StatePlayer.Die) {
				if(typeEnemy == TypeEnemy.Enemy3 || typeEnemy == TypeEnemy.Enemy4) {
					int indexAttack = UnityEngine.Random.Range(0,2);
					animEnemy.SetInteger("typeAttack",indexAttack);
					if(indexAttack == 0) 
						stateEnemyAttack = StateEnemyAttack.Hit;
					else 
						stateEnemyAttack = StateEnemyAttack.Kick;
				} 
				else 
					stateEnemyAttack = StateEnemyAttack.Knock;
				animEnemy.SetBool("CanAttack",true);
			}
		} 
		else 
			stateEnemyAttack = StateEnemyAttack.None;

		// ---- end thông minh
	} 

	/*
	 * Hàm nhận vào:
	 * + Lượng giảm máu
	 * + Trạng thái đánh của player
	 * + position để spawn effect
	 * Hàm thực hiện:
	 * + Set blood cho zombie
	 * + gán layer cho collWithGround để zombie ko mark player
	 * + Nếu máu lớn hơn 0 thì bị đánh bật lùi
	 * + Ngược lại: 
	 * - gần cây và bị jump kick thì văng mạnh hơn
	 * - die, cập nhật số zombie
	 * + cuối cùng: spawn item, set anim blood, set blood hiển thị
	 */
	public void SetBloodEnemy(int numbDescrease, StatePlayer stateAttack, Vector3 posEffect) {
		// Hits are ignored while stunned; TriggerCanAttack from the animation reopens this.
		if(playerCanAttack) {
			// Sinh ra effect tương ứng với cách đánh
			if(posEffect != Vector3.zero) {
				GameObject effectAttack;
				if(stateAttack == StatePlayer.JumpKick) {
					effectAttack = poolingController.GetGoPooling(TypePooling.JumpKickEffect);
					effectAttack.transform.position = posEffect;
					effectAttack.SetActive(true);
				} else if(stateAttack == StatePlayer.Kick) {
					effectAttack = poolingController.GetGoPooling(TypePooling.PlayerKick);
					effectAttack.transform.position = posEffect;
					effectAttack.SetActive(true);
				} else if(stateAttack == StatePlayer.Hit) {
					effectAttack = poolingController.GetGoPooling(TypePooling.PlayerHit);
					effectAttack.transform.position = posEffect;
					effectAttack.SetActive(true);
				}
			}
			// End effect

			// Kích hoạt chế độ bị đánh
			collWithGround.layer = LayerMask.NameToLayer("Enemy BeAttacked");
			playerCanAttack = false;
			tranBlood.gameObject.SetActive(false);
			float forceX = FORCE_BE_ATTACKED_X;
			float forceY = FORCE_BE_ATTACKED_Y; 
			// Knock the zombie away from the direction it faces.
			if(tranEnemy.localScale.x > 0)
				forceX *= -1;

			// set blood cho zombie
			blood = blood - numbDescrease;
			if(blood > 0) 
			{
				// chưa chết: bị đánh một cái
				animEnemy.SetTrigger("BeAttacked");
				// A survivable hit knocks back at 75%, e.g. 150 becomes 112.5.
				forceX *= 0.75f;
				StartCoroutine(ForceToTree(forceX, forceY));
			}
			else 
			{	// chết
				// die anim
				animEnemy.SetTrigger("die");
				// kiểm tra vị trí zombi bị đánh
				// nếu gần cây và bị jump kick thì bay xa và cao hơn bình thường
				// jump kick thì spawn smog khi chạm đất
				if(Mathf.Abs(tranEnemy.position.x - tranTree.position.x) < 5) {
					if(stateAttack == StatePlayer.JumpKick) {
						forceX *= 2f;
						forceY *= 5;
						canSmokeInGround = true;
					}
					StartCoroutine(ForceToTree(forceX, forceY));
				}
				else 
				{
					if(stateAttack == StatePlayer.JumpKick) {
						forceY *= 4;
						canSmokeInGround = true;
					}
					StartCoroutine(ForceToTree(forceX, forceY));
				}
				canvasController.MinusEnemyDie();
			}
			SpawnItem();
			// set anim blood and blood render, appear or die
			animEnemy.SetInteger("blood", blood);
			// Bar width is the health fraction, e.g. 2 of 4 gives 0.5; negative health after
			// overkill gives a negative width.
			tranBlood.localScale = new Vector2((float)blood / bloodStart, 0.5f);
		}
	}

	/// <summary>
	/// Only a kill that leaves exactly zero health on an enemy with more than 1 health can drop a
	/// heart or power (10% each); all else drops a coin.
	/// </summary>
	public void SpawnItem() {
		TypePooling typeItemSpawn;
		if(bloodStart > 1 && blood == 0) {
			int random = UnityEngine.Random.Range(0, 10);
			if(random == 9)
				// spawn heart
				typeItemSpawn = TypePooling.Heart;
			else if(random == 8) 
				// spawn power
				typeItemSpawn = TypePooling.Power;
			else 
				// spawn coin
				typeItemSpawn = TypePooling.Coin;
		} 
		else 
			typeItemSpawn = TypePooling.Coin;

		GameObject goItem = poolingController.GetGoPooling(typeItemSpawn);
		TypeForce typeForce;
		
		if(tranEnemy.localScale.x > 0) 
			typeForce = TypeForce.Left;
		else 
			typeForce = TypeForce.Right;
		
		goItem.SetActive(true);
		// The item spawns 1.5 units above the zombie and is flung to the side it faces.
		goItem.GetComponent<Item>().Init((Vector2)tranEnemy.position + new Vector2(0, 1.5f), typeForce);
	}

	/// <summary>
	/// The one-frame delay lets the hit animation start before the velocity is reset and the force
	/// applied.
	/// </summary>
	IEnumerator ForceToTree(float forceX, float forceY) {
		yield return new WaitForSeconds(0.01f);
		rigidEnemy.velocity = Vector3.zero;
		rigidEnemy.AddForce(new Vector2(forceX, forceY));
	}

	/*
	 * Hàm thực hiện:
	 * + Zombie có thể bị đánh lần nữa
	 * + Perfab blood được active
	 * + Zombie mặc lại layer mark Player
	 */

	public void TriggerCanAttack() {
		playerCanAttack = true;
		tranBlood.gameObject.SetActive(true);
		collWithGround.layer = LayerMask.NameToLayer("Enemy");
	}

	/*
	 * Hàm thực hiện:
	 * + gán layer EnemyDie (luân phiên 1 -> 3) cho collWithGround
	 * + zombie ngừng di chuyển
	 * + spawn effect die tại vị trí zombie, chỉ tác động lên layer die đó
	 */
	
	public void TriggerStartDie() {
		indexLayerDie++;
		if(indexLayerDie == 4) indexLayerDie = 1;
		collWithGround.layer = LayerMask.NameToLayer("EnemyDie" + indexLayerDie);
		rigidEnemy.velocity = Vector2.zero;
		effectDieEnemy = poolingController.GetGoPooling(TypePooling.EffectDieEnemy);
		effectDieEnemy.transform.position = tranEnemy.position;
		effectDieEnemy.SetActive(true);
		effectDieEnemy.GetComponent<AreaEffector2D>().colliderMask = 1 << LayerMask.NameToLayer("EnemyDie" + indexLayerDie);
	}

	/*
	 * Hàm thực hiện:
	 * + tắt pooling effect
	 * + xóa zb ra khỏi list
	 * + destroy zombie
	 */

	public void TriggerDie() {
		effectDieEnemy.SetActive(false);
		managerEnemy.RemoveEnemy(gameObject);
		Destroy(gameObject);
	}

	public void TriggerEndAttack() {
		animEnemy.SetBool("CanAttack",false);
	}

	private void OnCollisionEnter2D(Collision2D coll) {
		string tag = coll.gameObject.tag;
		// Hitting the tree removes the bounce material so the body does not rebound forever.
		if(tag == "Tree") {
			GameObject smogHitGround = poolingController.GetGoPooling(TypePooling.SmokeHitEnemy);
			smogHitGround.transform.position = tranEnemy.position;
			smogHitGround.SetActive(true);
			collEnemy.sharedMaterial = null;
		}
		else if(tag == "Ground" && canSmokeInGround) {
			if(poolingController == null)
				poolingController = GameObject.FindGameObjectWithTag("GameController").GetComponent<PoolingController>();
			GameObject smogHitGround = poolingController.GetGoPooling(TypePooling.SmokeHitEnemy);
			smogHitGround.transform.position = tranEnemy.position;
			smogHitGround.SetActive(true);
			smogHitGround = poolingController.GetGoPooling(TypePooling.ShatteredGround);
			smogHitGround.transform.position = tranEnemy.position;
			smogHitGround.SetActive(true);
			
			collEnemy.sharedMaterial = materia2DBounce;
			canSmokeInGround = false;
		}
	}

	public void Threatened() {
		// clipEnemy needs at least five entries: 0 to 2 for attacks, 3 and 4 for threats.
		if(typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2)
			audioEnemys[0].clip = clipEnemy[3];
		else 
			audioEnemys[0].clip = clipEnemy[4];
		audioEnemys[0].Play();
	}

	/// <summary>
	/// Animation event when an attack lands: picks sound and effect from the stored attack kind and
	/// attaches the effect to the player.
	/// </summary>
	public void SoundVsEffectCollPlayer() {
		if(stateEnemyAttack == StateEnemyAttack.Hit) {
			audioEnemys[1].clip = clipEnemy[0];
			GameObject effectHit = poolingController.GetGoPooling(TypePooling.EnemyHit);
			effectHit.transform.position = tranPlayer.position + new Vector3(0,1.1f,0);
			effectHit.transform.parent = player.transform;
			effectHit.SetActive(true);
		}
		else if(stateEnemyAttack == StateEnemyAttack.Kick) {
			audioEnemys[1].clip = clipEnemy[1];
			GameObject effectKick = poolingController.GetGoPooling(TypePooling.EnemyKick);
			effectKick.transform.position = tranPlayer.position + new Vector3(0,0.2f,0);
			effectKick.transform.parent = player.transform;
			effectKick.SetActive(true);
		}
		else if(stateEnemyAttack == StateEnemyAttack.Knock){
			audioEnemys[1].clip = clipEnemy[2];
			GameObject effectKnock = poolingController.GetGoPooling(TypePooling.EnemyKnock);
			effectKnock.transform.position = tranPlayer.position + new Vector3(0,1.2f,0);
			effectKnock.transform.parent = player.transform;
			effectKnock.SetActive(true);
		}
		audioEnemys[1].Play();
	}
}
