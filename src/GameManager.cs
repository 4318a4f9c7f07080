/*
 * Runs a level: it starts billing once, fills the price labels, and handles the paid "save me"
 * continue. It waits for a tap, then counts down before starting the fish and enemies. It also
 * raises enemy speed and plays random tension sounds. Static accessors expose the single Instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public Transform player;
    public UILabel txtStartCounter;
    public GameObject Instruction;
    public AudioClip[] tensionSnds;
    public AudioClip coinSnd;

    public UILabel goldLabel1;
    public UILabel goldLabel2;

    /// <summary>
    /// Cost of the next continue, kept in PlayerPrefs. Setting 0 resets it to 1; any other value
    /// ignores what was assigned and escalates the stored cost from 1 to 2 and then doubles it, so
    /// the sequence runs 1, 2, 4, 8.
    /// </summary>
    public int goldAmountNeeded {
        get {
            return PlayerPrefs.GetInt("goldAmounNeeded");
        } set {
            if (value == 0) {
                PlayerPrefs.SetInt("goldAmounNeeded", 1);
            } else {
                int val = PlayerPrefs.GetInt("goldAmounNeeded");
                if (val == 1) {
                    PlayerPrefs.SetInt("goldAmounNeeded", val + 1);
                } else {
                    PlayerPrefs.SetInt("goldAmounNeeded", val * 2);
                }
                
            }
        }
    }


    public UILabel price_5;
    public UILabel price_15;
    public UILabel price_50;
    public UILabel price_150;
    public UILabel price_500;

    private bool _started = false;
    private bool _toStart = false;
    private int cnt = 3;

    

    private float minNextTime = 15;
    private float maxNextTime = 30;
    private float musicTimer = 0;
    private int musicCnt = 0;

    private float _enemyMinSpeed = 2.82f;
    private float _enemyMaxSpeed = 4f;
    /// <summary>
    /// Starts at the minimum; SetNewEnemySpeed raises it 0.002 per call, so reaching 4 takes about
    /// 590 calls.
    /// </summary>
    private float _enemySpeed = 2.82f;

    private int _code = 0;


    public static bool Started {
        get { return Instance._started; }
    }

    public static float EnemySpeed() {
        return Instance._enemySpeed;
    }

    public static void SetNewEnemySpeed() {
        if (Instance._enemySpeed < Instance._enemyMaxSpeed)
            Instance._enemySpeed += 0.002f;
    }

    public static void RelaxEnemySpeed() {
        // Drops the speed to 3; later calls to SetNewEnemySpeed raise it again from there.
        Instance._enemySpeed = 3;
    }

    public static void BuySuccess() {
        AudioSource.PlayClipAtPoint(Instance.coinSnd, Vector3.zero);
    }

    void Awake() {
        // Awake assigns Instance, so other scripts should not use the static accessors before it
        // runs.
        Application.targetFrameRate = 25;
        Instance = this;
        txtStartCounter.gameObject.SetActive(false);
        // The firstTime check keeps init from running again when this scene is reloaded.
        if (GameBillingManager.firstTime) {
            _code = GameBillingManager.init();
            Debug.Log("_code" + _code);
        }
	}
	
	// Use this for initialization
	void Start ()
    {
        InitPrices();
        PlayerPrefs.SetInt("SecondTime", 1);
        // SaveMe() stores the score here before reloading, so a positive value means this run
        // continues a saved game.
        int val = PlayerPrefs.GetInt("SaveMe", 0);
        if (val > 0) {
            _started = false;
            _toStart = true;
            Instruction.SetActive(false);
            // The continue is charged now, and the cost escalates for the next one. _toStart is
            // set so the countdown begins without a tap.
            GameBillingManager.UseGold(goldAmountNeeded);
            goldAmountNeeded = 1;
        } else {
            // A fresh game resets the continue cost to 1.
            goldAmountNeeded = 0;
        }

        goldLabel1.text = GameBillingManager.gAmount.ToString();
        goldLabel2.text = goldAmountNeeded.ToString();
	
	}

    /// <summary>
    /// Called from Start and again by the billing manager once product details arrive.
    /// </summary>
    public void InitPrices() {
        price_5.text = GameBillingManager.GetProductPrice(GameBillingManager.GOLD_5);
        price_15.text = GameBillingManager.GetProductPrice(GameBillingManager.GOLD_15);
        price_50.text = GameBillingManager.GetProductPrice(GameBillingManager.GOLD_50);
        price_150.text = GameBillingManager.GetProductPrice(GameBillingManager.GOLD_150);
        price_500.text = GameBillingManager.GetProductPrice(GameBillingManager.GOLD_500);
    }

    void OnApplicationQuit() {
        PlayerPrefs.SetInt("SecondTime", 0);
        EveryplayVideo.StopRecording();
        // Quitting resets the continue cost and clears the saved-game marker.
        goldAmountNeeded = 0;
        PlayerPrefs.SetInt("SaveMe", 0);
    }

    /// <summary>
    /// When the balance covers the cost, the score is saved and level 1 is reloaded, and Start then
    /// charges the cost. Otherwise it returns false and changes nothing.
    /// </summary>
    public bool SaveMe() {
        if (goldAmountNeeded <= GameBillingManager.gAmount) {
            PlayerPrefs.SetInt("SaveMe", Fish.score);
            Application.LoadLevel(1);
            return true;
        }
        return false;
    }

    void Consumed() {
        GameBillingManager.Consumed(_code);
    }

    /// <summary>
    /// Counting from 3 at half-second steps shows 2, 1, then GO, and the fourth step (cnt = -1)
    /// calls Init, two seconds after the countdown begins.
    /// </summary>
    void CountDown() {
        cnt--;
        if (cnt > 0)
            txtStartCounter.text = cnt.ToString();
        else
            txtStartCounter.text = "GO";
        if (cnt > -1) {
            Invoke("CountDown", 0.5f);
        } else {
            Init();
        }
    }

    void Init () {
		txtStartCounter.gameObject.SetActive(false);
		Fish.Init();
		EnemyManager.Init();
        EveryplayVideo.StartRecording();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Runs once: _started stays true, so the countdown is not scheduled again.
        if (!_started && _toStart) {
            Invoke("CountDown", 0.5f);
            Instruction.SetActive(false);
            txtStartCounter.gameObject.SetActive(true);
            _started = true;
        }

        if (_started) {
            UpdateMusic();
        }

        // The first click or tap sets _toStart, and the countdown starts on the next frame.
        if (!_toStart && Input.GetMouseButtonDown(0))
            _toStart = true;
	}

    #region Music

    /// <summary>
    /// musicTimer starts at 0, so the first frame schedules a burst. Each burst picks a 15 to 30
    /// second wait and 1 to 3 sounds, because the integer range excludes 4.
    /// </summary>
    private void UpdateMusic() {
        musicTimer -= Time.deltaTime;
        if (musicTimer <= 0.1f) {
            musicTimer = Random.Range(minNextTime, maxNextTime);
            musicCnt = Random.Range(1, 4);
            Invoke("PlayTension", 1);
        }
    }

    public void StopMusic() {
        musicCnt = 0;
    }

    /// <summary>
    /// Each call plays one random clip at a random volume and repeats every 5 seconds until the
    /// count runs out; StopMusic makes pending calls return at once.
    /// </summary>
    private void PlayTension() {
        if (musicCnt == 0)
            return;
        musicCnt--;
        int idx = Random.Range(0, tensionSnds.Length);
        AudioSource.PlayClipAtPoint(tensionSnds[idx], Vector3.zero, Random.Range(0.3f, 0.8f));
        if (musicCnt > 0) {
            Invoke("PlayTension", 5);
        }
    }

    #endregion
}
