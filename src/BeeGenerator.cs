/*
 * Spawns bee prefabs at random positions, never more than beeGenerateMax by its own count. A
 * repeating timer started in Awake calls Create every waitingTime seconds. Start fills the scene
 * on the first ever launch, and on later launches rebuilds bees from saved progress. BeeCountUp
 * and BeeCountDown persist the count to PlayerPrefs, and BeeCountUp also saves the time of the
 * latest spawn, which the next Start measures from.
 */
using UnityEngine;

public class BeeGenerator : MonoBehaviour
{
	// プレハブ
	[SerializeField]
	GameObject prefab;
	// ハチの数
	public int beeGenerateMax;

	private int beeCount;

	public float waitingTime = 2.0f;

	private string beeGenerateTimeKey = "beeGenerateTime";
	private string beeCountKey = "beeCount";

	void Start ()
	{
		// An unset key reads as 0, so only the first run fills the scene to the maximum and then
		// sets the flag.
		if(PlayerPrefs.GetInt("1stStartUp") == 0){
			for(int i = 0; i < beeGenerateMax; i++){
				Create();
			}
			PlayerPrefs.SetInt("1stStartUp", 1);
		}

		System.DateTime nowTime = System.DateTime.Now;
		Debug.Log(nowTime.ToBinary().ToString());
		long nowTimeBinary = Abs(nowTime.ToBinary());

		Debug.Log(nowTimeBinary);

		// The default "0" has length 1, so the length check below only passes once a spawn time
		// has been saved.
		string beeGenerateTime = PlayerPrefs.GetString(beeGenerateTimeKey, "0");

		// 時間を取得していれば
		if(beeGenerateTime.Length > 1){

			int saveBeeCount = PlayerPrefs.GetInt(beeCountKey, 0);

			long saveBeeGenerateTime = Abs(long.Parse(beeGenerateTime));
			Debug.Log(saveBeeGenerateTime);
			long elapsedTicks = saveBeeGenerateTime - nowTimeBinary;
			Debug.Log(elapsedTicks);
			// The tick difference is divided by 10,000,000 ticks per second to give whole seconds.
			// With waitingTime 2, 11 seconds gives 11 / 2 = 5 bees, while 2 seconds fails the ">
			// waitingTime" test and gives 0.
			long beeMakeCount = elapsedTicks/10000000;
			Debug.Log(beeMakeCount);

			// 待ち時間を超えたら待ち時間ごとに一回
			if(beeMakeCount > waitingTime){
				beeMakeCount = beeMakeCount / (long)waitingTime;
			}else{
				beeMakeCount = 0;
			}

			Debug.Log("beeMakeCount" + beeMakeCount);
			Debug.Log("saveBeeCount" + saveBeeCount);
			// The saved count is added back, and the total is capped at beeGenerateMax; for
			// example, 5 + 3 with a max of 6 gives 6.
			beeMakeCount = beeMakeCount + saveBeeCount;


			if(beeMakeCount > beeGenerateMax){
				beeMakeCount = beeGenerateMax;
			}

			Debug.Log(beeMakeCount);

			for(int i = 0; i < beeMakeCount; i++){
				Create();
			}


		}

	}

	private long Abs(long num) {
		if (num < 0)
			num = -num;
		return num;
    }

	void Awake ()
	{
		// The first call comes after waitingTime seconds and then repeats at that interval; Create
		// does nothing while the count is at the maximum.
		InvokeRepeating("Create", waitingTime, waitingTime);
	}
	
	void Create()
	{
		// New bees land at x in [-2.8, 2.8] and y in [-3.0, 3.2].
		if(beeCount < beeGenerateMax){
			// 初期位置の設定
			var posX = Random.Range(-2.8f, 2.8f);
			var posY = Random.Range(-3.0f, 3.2f);
			Vector3 newPos = new Vector3(posX, posY, 0);
			
			// プレハブからインスタンスを生成
			Instantiate(prefab, newPos, Quaternion.identity);

			BeeCountUp(1);
		}
	}


	public void BeeCountUp(int point){
		beeCount = beeCount + point;
		System.DateTime nowTime = System.DateTime.Now;
		PlayerPrefs.SetString(beeGenerateTimeKey, nowTime.ToBinary().ToString());
		PlayerPrefs.SetInt(beeCountKey, beeCount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The count is clamped at zero, and the saved spawn time is left unchanged.
	/// </summary>
	public void BeeCountDown(int point){
		beeCount = beeCount - point;
		if(beeCount < 0){
			beeCount = 0;
		}
		PlayerPrefs.SetInt(beeCountKey, beeCount);
		PlayerPrefs.Save();
	}


}
