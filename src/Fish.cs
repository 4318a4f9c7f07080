/*
 * Player fish controller that does nothing until Init. Each frame it turns taps on the left or
 * right half of the screen into sideways bursts, eases back to a steady backward drift, and clamps
 * its position. Triggers decide the outcome: enemies kill it unless spikes are on, food grows it,
 * tablets shrink it or grant spikes, and gold notifies GameManager. The static score starts from
 * PlayerPrefs "SaveMe" and is shared with Enemy and ConsumableManager. On death the object is
 * disabled, and the save-me screen follows a second later.
 */
using UnityEngine;

public class Fish : MonoBehaviour {
	public static Fish Instance = null;
	SphereCollider col;
	public static bool killed;
	public float topPos;
	public float bottomPos = -3f;
	bool _active;
	bool _spikesActive;
	Animator anim;
	public GameObject blood;
	public GameObject blood1;
	public GameObject spikesParticles; 

	float _speed = 3f;
	public GameObject bubblesPrefab;
	public GameObject spikes;
	public GameObject onePnt;
	public UILabel txtScore;
	float _SpeedMul;
	GameObject bubles;
	float horSpeed;
	public SkinnedMeshRenderer mRenderer;
	public Material matOrange;
	public Material matBlack;
	public static int score;

	/// <summary>
	/// Extra scale per size step, added to _defSize. Index 3 gives 0.8 + 0.6 = 1.4. Half of this
	/// value is also taken off sideways bursts.
	/// </summary>
	float[] sizeVal = new float[] {
		0,
		0.2f,
		0.4f,
		0.6f
	};
	int sizeIdx;
	public SaveMe saveMe;

	float _timer;
	float _clickTimer;
	int _lastDir;
	bool _dubleClick;

	bool _grabed;
	float _defSize = 0.8f;

	public AudioClip piranhaSnd;
	public AudioClip pointSnd;
	public AudioClip dieSnd;
	public AudioClip boomSnd;
	public AudioClip goldSnd;

	public AudioClip[] bigSplashs;
	public AudioClip[] smallSplashs;

	/// <summary>
	/// These static accessors read Instance, so they need Awake to have run.
	/// </summary>
	public static float ZPosition {
		get {
			return Instance.gameObject.transform.position.z;
		}
	}

	public static float Speed {
		get {
			return Instance._speed;
		}
	}

	public static void Init () {
		Instance._active = true;
	}

	public static void Pouse () {
		Instance.anim.SetFloat("fSpeed", 0f);
		Instance._active = false;
	}
	void Awake () {
		col = gameObject.GetComponent<SphereCollider>();
		Instance = this;
		anim = gameObject.GetComponent<Animator>();
		spikes.SetActive(false);
		_active = false;
	}

	/// <summary>
	/// Spikes widen the collider to 0.45 and swap to the black material. Turning them off restores
	/// 0.25 and the orange material, and plays a burst effect and sound.
	/// </summary>
	void SetSpikes (bool val) {
		spikes.SetActive(val);
		_spikesActive = val;
		if(val) {
			col.radius = 0.45f;
			mRenderer.material = matBlack;
		} else {
			col.radius = 0.25f;
			mRenderer.material = matOrange;
			Instantiate(spikesParticles, transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(boomSnd, Vector3.zero, 0.2f);
		}
	}

	void HideSpikes () {
		SetSpikes(false);
	}

	void BurnFat() {
		if(sizeIdx > 0) {
			sizeIdx--;
			float val = _defSize + sizeVal[sizeIdx];
			transform.localScale = new Vector3(val, val, val);
		}
	}

	/// <summary>
	/// Shrinks one step, then calls itself again every 0.5 s until the size index reaches 0. From
	/// index 3, that takes three calls.
	/// </summary>
	void BurnAllFat() {
		BurnFat();
		if(sizeIdx > 0) {
			Invoke("BurnAllFat", 0.5f);
		}
	}

	void Start(){
		killed = false;
		// Resumes from the score stored under "SaveMe". Close resets that key to 0.
		score = PlayerPrefs.GetInt("SaveMe", 0);
		if(score > 0)
			txtScore.text = score.ToString();
		_grabed = false;
	}

	void Restart() {
			EveryplayVideo.StopRecording();
			saveMe.Show();
			txtScore.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(!_active) return;

		bool mouseClickL = Input.GetMouseButtonDown(0);
		// Every 2.5 s of game time the fish shrinks a step and timeScale becomes 1 + 0.005 per
		// point. It reaches the 1.2 cap at score 40.
		if(_timer > 0) {
			_timer -= Time.deltaTime;
		} else {
			_timer = 2.5f;
			BurnFat();
			Time.timeScale = Mathf.Clamp(1f + score * 0.005f, 1f, 1.2f);
		}
		
		if(_clickTimer > 0) {
			_clickTimer -= Time.deltaTime;
		}
		
		int dir = 0;
		
		if(mouseClickL && !_grabed) {
			float mul = 1;
			if(Input.mousePosition.x < Screen.width * 0.5f) {
				dir = -1;
				
			} else {
				dir = 1;
			}
			
			// A second tap on the same side within 0.26 s gives a 1.5x dash, or 0.95 near a wall
			// (|x| >= 1.7). A quick tap on the opposite side gives 0.3. _dubleClick makes the next
			// tap a plain one.
			if(_clickTimer > 0 && dir == _lastDir && !_dubleClick) {
				mul = 1.5f;
				if(dir < 0) {
					if (transform.position.x <= -1.7f) {
						mul = 0.95f;
					}
				}
				if(dir > 0) {
					if (transform.position.x >= 1.7f) {
						mul = 0.95f;
					}
				}

				PlaySplash(true);
				//fast dubple tap
					
				_dubleClick = true;
			} else if(_clickTimer > 0 && dir != _lastDir && !_dubleClick) {
				mul = 0.3f;
				_dubleClick = true;
				//jumpin
			} else {
				_dubleClick = false;
			}
			if(dir == -1) {
				// Example: at size index 2, a left double tap gives -3 * 1.5 + 0.4 * 0.5 = -4.3.
				horSpeed = -3f * mul + sizeVal[sizeIdx] * 0.5f;
			} else {
				horSpeed = 3f * mul - sizeVal[sizeIdx] * 0.5f;
			}
			anim.SetFloat("fSpeed", 1);
			
			// Plain and weak taps push forward at 5.5. Boosted dashes push at only 2.5.
			if(mul <= 1f) {
				_speed = 5.5f;
			} else {
				_speed = 2.5f;
			}

			// Scales speed up when the frame rate is low. At 15 FPS it doubles (30/15). A reading
			// of 0 gives infinity in float math, which clamps to 3.
			if(FPSDisplay.FPS < 30) {
				float fps = 30f/FPSDisplay.FPS;
				fps = Mathf.Clamp(fps, 1f, 3f);
				_speed = _speed * fps;
			}
			Terrain.Speed = _speed;
			bubles = Instantiate(bubblesPrefab, transform.position, Quaternion.identity) as GameObject;
			bubles.transform.parent = transform;
			// Zeroes the swim animation 0.75 s after each tap.
			Invoke("Reset", 0.75f);
			_clickTimer = 0.26f;
			_lastDir = dir;
		} else if(_grabed) {
			// Once grabbed, sideways motion stops and the fish is pulled backward at -3.
			horSpeed = 0f;
			_speed = -3f;
			anim.SetFloat("fSpeed", 0);
		}
		
		//move forward
		float _maxSpeed = 4.5f;
			// Forward speed eases toward -4.4 at a rate of deltaTime * 4.5, giving the steady
			// drift back.
			if(_speed > - _maxSpeed + 0.1f) {
				_speed = Mathf.Lerp(_speed, -_maxSpeed + 0.1f, Time.deltaTime * _maxSpeed);
			}
		
		// Sideways speed decays toward 0 and snaps to 0 below 0.05.
		if(Mathf.Abs(horSpeed) > 0.05f){
			horSpeed = Mathf.Lerp(horSpeed, 0f, Time.deltaTime * 2.7f);
		} else {
			horSpeed = 0f;
		}
		anim.SetFloat("iDirection", horSpeed);
		anim.SetFloat("fSpeed", _speed);
		transform.Translate(horSpeed * Time.deltaTime, 0f, _speed * Time.deltaTime);
		
		//maks pozicija
		
		Vector3 tPos = transform.position;
		// Keeps the fish within x ±1.85 and between bottomPos and topPos on z.
		tPos.x = Mathf.Clamp(tPos.x, -1.85f, 1.85f);
		tPos.z = Mathf.Clamp(tPos.z, bottomPos, topPos);
		transform.position = tPos;
	}

	void PlaySplash(bool big) {
		// Picks a random clip from bigSplashs at a random volume between 0.5 and 0.9.
		int idx = Random.Range(0, bigSplashs.Length);
		AudioSource.PlayClipAtPoint(bigSplashs[idx], Vector3.zero, Random.Range(0.5f, 0.9f));
	}

	/// <summary>
	/// Marks the fish killed right away, but the kill itself runs 0.5 s later.
	/// </summary>
	public void OnGrab() {
		_grabed = true;
		GameManager.Instance.StopMusic();
		killed = true;
		Invoke("Kill", 0.5f);
	}

	void Kill() {
		killed = true;
		AudioSource.PlayClipAtPoint(dieSnd, Vector3.zero, 0.5f);
		_active = false;
		gameObject.SetActive(false);
		Instantiate(blood, transform.position, Quaternion.identity);
		Invoke("Restart", 1f);
	}

	void Reset() {
		anim.SetFloat("fSpeed", 0f);
	}

	 void OnTriggerEnter (Collider other){
		// Without spikes, the enemy's Animator (now held in anim) plays "Eat" and the fish dies.
		if(other.gameObject.tag == "Enemy" && !_spikesActive) {
			anim = other.gameObject.GetComponent<Animator>();
			anim.SetBool("Eat", true);
			AudioSource.PlayClipAtPoint(piranhaSnd, Vector3.zero);
			Kill();
		}
		else if(other.gameObject.tag == "Enemy" && _spikesActive) {
			// With spikes, the enemy is disabled and a point is scored. The spikes drop off one
			// second later.
			other.collider.gameObject.SetActive(false);
			Instantiate(blood1, transform.position, Quaternion.identity);
			score++;
			txtScore.text = score.ToString();
			
			GameObject obj = Instantiate(onePnt) as GameObject;
			obj.transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);
			AudioSource.PlayClipAtPoint(boomSnd, Vector3.zero, 0.75f);
			Invoke("HideSpikes", 1f);
		} else if(other.gameObject.tag == "Food") {
			other.gameObject.SendMessage("Reset");
			// Food grows the fish one step, up to index 3, and delays the next shrink to 5 s.
			// Every pickup is sent "Reset" so it respawns ahead.
			if(sizeIdx < sizeVal.Length - 1) {
				sizeIdx ++;
				float val = _defSize + sizeVal[sizeIdx];
				_timer = 5f;
				transform.localScale = new Vector3(val, val, val);
			}
		} else if(other.gameObject.tag == "TabletBurnFat") {
			// The burn-fat tablet drains all growth, starting after 0.5 s.
			Invoke("BurnAllFat", 0.5f);
			other.gameObject.SendMessage("Reset");
		} else if(other.gameObject.tag == "Gold") {
			Debug.Log("Gold");
			AudioSource.PlayClipAtPoint(goldSnd, Vector3.zero, 1f);
			// "Consumed" is sent to GameManager without requiring a receiver.
			GameManager.Instance.gameObject.SendMessage("Consumed", SendMessageOptions.DontRequireReceiver);
			other.gameObject.SendMessage("Reset");
		} else if(other.gameObject.tag == "TabletBlack") {
			SetSpikes(true);
			other.gameObject.SendMessage("Reset");
		}
	}
}
