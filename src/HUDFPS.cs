using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
	public static float fpsIn5Secs = 50f;
	
	private int framesIn5Secs = 0;
	private float timeIntervalLeft;
	/// <summary>
	/// Frame count is divided by this interval, so fpsIn5Secs holds the rate over the last interval
	/// of timeInterval seconds, not five.
	/// </summary>
	public float timeInterval = 2f;
	public float updateInterval = 0.5f;
	
	// Use this for initialization
	void Awake() {
		Debug.Log("Hudfps begin");
	}
	void Start () {
		Debug.Log("hudfps starts");
		timeIntervalLeft = this.timeInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeIntervalLeft -= Time.deltaTime;
        framesIn5Secs++;
        if (timeIntervalLeft <= 0.0)
        {
			// Example: 100 frames in 2 s gives 50.
			fpsIn5Secs = framesIn5Secs / this.timeInterval;
			framesIn5Secs = 0;
			timeIntervalLeft = this.timeInterval;
        }
	}
}
