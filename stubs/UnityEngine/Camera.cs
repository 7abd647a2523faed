// Stand-in for Unity's Camera: view settings and real screen/world projection; nothing is rendered.
using System;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public RenderTexture targetTexture { get; set; }

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				Camera c = go ? go.GetComponent(typeof(Camera)) as Camera : null;
				return c && c.enabled ? c : null;
			}
		}

		public static Camera mainCamera {
			get { return main; }
		}

		public void Render() {
		}

		// Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
		Vector2 HalfView() {
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * Screen.width / Screen.height, h);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector2 half = HalfView();
			Vector3 p = new Vector3((position.x / Screen.width * 2f - 1f) * half.x, (position.y / Screen.height * 2f - 1f) * half.y, 1f);
			Quaternion r = transform.rotation;
			if (orthographic) {
				p.z = nearClipPlane;
				return new Ray(transform.position + r * p, r * Vector3.forward);
			}
			return new Ray(transform.position + r * (p * nearClipPlane), r * p);
		}

		// z is the point's distance in front of the camera, in world units.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float d = orthographic ? 1f : p.z;
			return new Vector3((p.x / (d * half.x) + 1f) * 0.5f * Screen.width, (p.y / (d * half.y) + 1f) * 0.5f * Screen.height, p.z);
		}
	}
}
