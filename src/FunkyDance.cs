using UnityEngine;

public class FunkyDance : MonoBehaviour {
    // Update is called once per frame
    void Update () {
        // Yaw is one degree per rendered frame, so the spin speed depends on frame rate.
        transform.eulerAngles = new Vector3(0, Time.frameCount, 0);
    }
}
