/*
 * Shows a finger hint that starts near the bottom at 35% of screen width and slides left by speed
 * per second. After half of duration it disables itself, which stops its Update.
 */
using UnityEngine;

    public class SlidingForthFingerTip : MonoBehaviour {
		public static SlidingForthFingerTip manager;
	
		public Camera cameraGUI;
		public Transform finger;	
	
		public float speed;
		/// <summary>
		/// Only half of this value is used as the time before the hint disables itself.
		/// </summary>
		public float duration;
	
		private float angle;	

		void Awake () {
			manager = this;
		}
	
		void Start () {
			PositionTip();
		}
	
		private void Disactivate () {
			this.enabled = false;
		}

		void OnEnable () {
			// Each enable drops the pending shutdown and schedules its own, so re-enabling restarts the timer.
			StopAllCoroutines();
			StartCoroutine(MiscHelper.ExecuteAfterTime(Disactivate, 0.5f * duration));
		}
	
		private void PositionTip () {
			transform.localPosition = cameraGUI.ScreenPointToRay(new Vector3(0.35f * Screen.width, 0f, 150f)).origin;
			// Moves 0.02 left and drops y to 0.
			transform.localPosition -= new Vector3(0.02f, transform.localPosition.y, 0f);
		}

    	void Update () {
			transform.localPosition -= new Vector3(Time.deltaTime * speed, 0f, 0f);
		}	
	}
