using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled pickup dropped by enemies: flung out, eaten by the player, faded out if left alone.
/// </summary>
public class Item : MonoBehaviour {
	// Thuộc tính xác định loại item
	public TypeItem typeItem;
	private bool canEat;
	// Shadow
	public GameObject shadow;
	// Effect diamond or eat
	public GameObject effectDiamond;
	public GameObject effectEat;
	private SpriteRenderer spriteItem;
	private Rigidbody2D rigidItem;
	private AudioSource audioItem;
	public AudioClip clipPickUp;
	public AudioClip clipDrop;
	private CanvasController canvasController;
	private IEnumerator autoDelete;

	void Start () {
		canvasController = GameObject.FindGameObjectWithTag("GameController").GetComponent<CanvasController>();
	}

	private IEnumerator SetCanEat() {
		yield return new WaitForSeconds(1);
		canEat = true;
	}

	/*
	 * Định nghĩa component và lấy pos spawn
	 * Nếu TypeForce == left thì cho item văng sang trái
	 * set sprite hiện hình
	 * Gọi hàm SetCanEat: ngăn không cho item bị ăn trước khi item bay ra khỏi zombie
	 */
	public void Init(Vector2 pos, TypeForce typeForce) {
		// Heart and power draw their sprite on a child; the coin draws its sprite on the root.
		if(spriteItem == null) {
			if(typeItem == TypeItem.Heart || typeItem == TypeItem.Power)
				spriteItem = transform.GetChild(0).GetComponent<SpriteRenderer>();
			else 
				spriteItem = transform.GetComponent<SpriteRenderer>();

			rigidItem = gameObject.GetComponent<Rigidbody2D>();
			audioItem = gameObject.GetComponent<AudioSource>();
		}
		
		transform.position = pos;
		if(typeForce == TypeForce.Left) 
			rigidItem.AddForce(ConstantValue.FORCE_ITEM_LEFT + new Vector2(Random.Range(-0.5f,0.5f), Random.Range(-0.5f, 0.5f)), ForceMode2D.Impulse);
		else 
			rigidItem.AddForce(ConstantValue.FORCE_ITEM_RIGHT + new Vector2(Random.Range(-0.5f,0.5f), Random.Range(-0.5f, 0.5f)), ForceMode2D.Impulse);

		// Pooled reuse: reset state so the fade timer and shadow start fresh.
		autoDelete = null;
		canEat = false;
		shadow.SetActive(false);
		effectDiamond.SetActive(true);
		effectEat.SetActive(false);
		spriteItem.enabled = true;
		spriteItem.color = new Color(1,1,1,1);
		// No pickup in the first second, so the item is not eaten as it leaves the zombie.
		StartCoroutine(SetCanEat());
	}

	private void OnTriggerEnter2D(Collider2D coll) {
		if(canEat && coll.gameObject.tag == "Player") {

			audioItem.clip = clipPickUp;
			audioItem.Play();

			// Cleared first so a second trigger in the same pickup grants nothing.
			canEat = false;
			spriteItem.enabled = false;
			shadow.SetActive(false);
			effectDiamond.SetActive(false);
			effectEat.SetActive(true);
			if(typeItem == TypeItem.Coin)
				canvasController.AddCoin(ConstantValue.VALUE_ADD_COIN);
			else if(typeItem == TypeItem.Power)
				canvasController.AddCompo(ConstantValue.VALUE_ADD_POWER);
			else if(typeItem == TypeItem.Heart)
				canvasController.AddBlood(ConstantValue.VALUE_ADD_HEART);
		}
	}

	/*
	 * Hàm thực hiện: khi chạm ground
	 * + if bóng chưa bật -> bật bóng
	 * + if chưa chạy tự delete -> bật âm + chạy tự delete
	 */
	private void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag == "Ground") {
			if(!shadow.activeInHierarchy && spriteItem.enabled)
				GetComponent<IitemShadow>().SetUpShadow();
			// Only the first landing plays the drop sound and starts the timer; later bounces do
			// not.
			if(autoDelete == null) {
				audioItem.volume = ManagerMusic.GetInstance().GetMusicNormal();
				audioItem.clip = clipDrop;
				audioItem.Play();
				autoDelete = AutoDelete();
				StartCoroutine(autoDelete);
			}
		}
	}

	/*
	 * Hàm thực hiện: rời khỏi ground -> tắt luôn shadow
	 */
	private void OnCollisionExit2D(Collision2D coll) {
		if(coll.gameObject.tag == "Ground") {
			shadow.SetActive(false);
		}
	}

	/*
	 * Hàm thực hiện: đếm tới time setup -> tắt dần và tắt gameobject
	 */
	private IEnumerator AutoDelete() {
		// After 5 seconds, flickers for 1 second, then returns to the pool.
		yield return new WaitForSeconds(ConstantValue.TIME_AUTO_DELETE_ITEM);
		spriteItem.color = new Color(1,1,1,0.5f);
		yield return new WaitForSeconds(0.2f);
		spriteItem.color = new Color(1,1,1,0.7f);
		yield return new WaitForSeconds(0.2f);
		spriteItem.color = new Color(1,1,1,0.2f);
		yield return new WaitForSeconds(0.2f);
		spriteItem.color = new Color(1,1,1,0.4f);
		yield return new WaitForSeconds(0.2f);
		spriteItem.color = new Color(1,1,1,0f);
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}
}
