// Stand-in for the Unity engine's components, which is not rebuilt here: they hold what the
// scripts set and read. No parenting, rendering, physics solver, sound or particles.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		public Vector3 position;
		/// <summary>
		/// This is a separate field with no parent link, unlike Unity, where position and
		/// localPosition of an object without a parent are one value.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		// Points forward at the point, with no roll.
		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			float flat = new Vector3 (d.x, 0, d.z).magnitude;
			rotation = Quaternion.Euler (-System.MathF.Atan2 (d.y, flat) / Mathf.Deg2Rad, System.MathF.Atan2 (d.x, d.z) / Mathf.Deg2Rad, 0);
		}

		public Vector3 InverseTransformDirection (Vector3 direction) {
			return rotation.inverse * direction;
		}
	}

	public class RectTransform : Transform {
		public Rect rect;
		public Vector2 sizeDelta;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;
		bool kinematic;

		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) {
					velocity = new Vector3 ();
				}
			}
		}

		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += force * (1 / mass);
		}
	}

	public class Collider : Component {
	}

	public struct ContactPoint {
		public Vector3 point;
		public Collider thisCollider;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				// An unknown name makes a new state here, unlike Unity, which returns null.
				if (!states.ContainsKey (name)) {
					states [name] = new AnimationState ();
				}
				return states [name];
			}
		}

		/// <summary>
		/// Does nothing here; Unity plays the clip.
		/// </summary>
		public void Play (string animation) {
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60;
	}

	public class Texture : Object {
	}
}

namespace UnityEngine.UI {

	public class RawImage : Component {
		public Texture texture;
	}

	public class Text : Component {
	}
}
