using UnityEngine;

public static class PlayerCameraControl {
	public static void BossGraveCameraPan(Vector3 location, float seconds, Texture graphic, Vector2 graphicOffset) {
	}
}
