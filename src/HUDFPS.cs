using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
	public static float fpsInInterval = 50f;
	
	private int framesInInterval = 0;
	private float timeIntervalLeft;
	/// <summary>
	/// Frame count is divided by this interval, so fpsInInterval holds the rate over the last
	/// timeInterval seconds.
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
        framesInInterval++;
        if (timeIntervalLeft <= 0.0)
        {
			// Example: 100 frames in 2 s gives 50.
			fpsInInterval = framesInInterval / this.timeInterval;
			framesInInterval = 0;
			timeIntervalLeft = this.timeInterval;
        }
	}
}
