/*
 * Measures how fast a touch moves, averaged over the last ten frames. Each Update queues a record
 * of the touching flag, position and frame time from GameInput, then rescans the whole queue. For
 * each pair of neighbouring records where both were touching, the position change is summed as
 * signed velocity and as absolute speed per axis. Every pair adds its later frame time to the
 * total either way. Dividing the sums by that total gives per-second averages, and the public
 * getters scale them by a screen-size factor computed once in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class TouchSpeedMeter : MonoBehaviour
{
    /// <summary>
    /// Ten records give at most nine neighbouring pairs.
    /// </summary>
    static readonly int MaxTouchRecord = 10; 
    
    public Vector2 AverageSpeed
    {
        get
        {
            return CorrectByDeviceModel(averageSpeed);
        }
        private set
        {
            averageSpeed = value;
        }
    }

    public Vector2 AverageVelocity
    {
        get
        {
            return CorrectByDeviceModel(averageVelocity);
        }
        private set
        {
            averageVelocity = value;
        }
    }

	private float androidRate;
	private int touchRecCursor;
	
    [SerializeField]
    private Vector2 averageSpeed;

    [SerializeField]
    private Vector2 averageVelocity;

    private Queue<TouchRecordData> records = new Queue<TouchRecordData>();

    class TouchRecordData
    {
        public bool touching;
        public Vector2 position;
        public float deltaTime;

        public static TouchRecordData create(bool touching, Vector2 pos, float delta)
        {
            return new TouchRecordData() { touching = touching, position = pos, deltaTime = delta };
        }
    }

    public Vector2 OldestPosition()
    {
        // Queue.Peek throws on an empty queue, which is the case before the first Update.
        TouchRecordData oldest = records.Peek();
        return oldest.position;
    }

    Vector2 CorrectByDeviceModel(Vector2 vec)
    {
		// Scaling applies only above 1, so screens are never scaled down. A 1920 px screen at 480
		// dpi gives 4 / 4.092 ≈ 0.98, and its values pass through unchanged.
		if(androidRate > 1){
			return vec*androidRate;
		}else{
			return vec;
		}
    }
	
    void Awake()
    {
		float heightInches = 0;
		// Unity reports a dpi of 0 when it cannot determine it. The height then stays 0, the rate
		// is 0, and no scaling is applied.
		if (Screen.dpi > 1f) {
		    // The screen height in inches, for example 1920 px at 480 dpi gives 4.
		    heightInches = Screen.height/Screen.dpi;
		} else {
		    heightInches = 0;
		}
		androidRate = heightInches/4.092f;
		// A 10-inch-tall screen gives 2.44, which is capped at 2.
		androidRate = Mathf.Min(androidRate,2);
	}

    // Update is called once per frame
    void Update()
    {
        // Frames with no touch are still queued as not touching. They break pairs, so the averages
        // fall toward zero as such frames fill the queue.
        if (GameInput.TouchCount <= 0)
        {
            UpdateTouchRecord(false, Vector2.zero);
            return;
        }

        switch (GameInput.Phase)
        {
            case GameInput.GameTouchPhase.Began:
            case GameInput.GameTouchPhase.Moved:
            case GameInput.GameTouchPhase.Stationary:
                UpdateTouchRecord(true, GameInput.TouchedPositionFixed);
                break;
            case GameInput.GameTouchPhase.None:
            case GameInput.GameTouchPhase.Ended:
            case GameInput.GameTouchPhase.Canceled:
                UpdateTouchRecord(false, Vector2.zero);
                break;
        }
    }

    private void UpdateTouchRecord(bool touching, Vector2 pos)
    {
        TouchRecordData data = TouchRecordData.create(touching, pos, Time.deltaTime);
        records.Enqueue(data);

        // Each call adds one record, so this removes at most one.
        while (records.Count > MaxTouchRecord)
        {
            records.Dequeue();
        }

        // 移動速度の計測
        TouchRecordData prev = null;
        Vector2 totalSpeed = Vector2.zero;
        Vector2 totalVelocity = Vector2.zero;
        float totalTime = 0;

        foreach (var rec in records)
        {
            if (prev != null)
            {
                // タッチされている状態で移動が行われているか
                if (prev.touching && rec.touching)
                {
                    // 移動量を取る
                    Vector2 velocity = rec.position - prev.position;

                    totalVelocity += velocity;
                    totalSpeed += new Vector2(Mathf.Abs(velocity.x), Mathf.Abs(velocity.y));
                }
                // Time from pairs that were not touching still counts. Movement over 3 touching
                // pairs within 9 pairs is divided by the time of all 9.
                totalTime += rec.deltaTime;
            }
            prev = rec;
        }

        // The total time is 0 when only one record is queued or when every frame time in the queue
        // is 0.
        if (totalTime <= 0)
        {
            // 0除算になるようであれば記録を破棄
            averageSpeed = Vector2.zero;
            averageVelocity = Vector2.zero;
        }
        else
        {
            // For example, 10 px to the right in each of 9 pairs at 0.016 s gives 90 / 0.144 = 625
            // px per second.
            averageSpeed = totalSpeed / totalTime;
            averageVelocity = totalVelocity / totalTime;
        }
    }
}
