using UnityEngine;

public class SmoothFollowEisStock2 : MonoBehaviour {
		public Transform target; // The object we are looking for.

		public float distance = 10.0f;
		public float height = 5.0f;

		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;

		void  LateUpdate (){
				// Early out if we don't have a target
				if (!target)
						return;

				float currentHeight = transform.position.y;

				// Damp the height
				float wantedHeight = target.position.y + height;
				// With heightDamping 2 and 0.02 s frames, 4% of the height gap closes each frame.
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

				// Set the position of the camera on the x-z plane to:
				// distance meters behind the target
				transform.position = target.position;
				// Uses world forward, not the target's, so the camera never swings with the
				// target's rotation.
				transform.position -= Vector3.forward * distance;

				// Set the height of the camera
				transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

				// Always look at the target
				transform.LookAt (target);

		}
}
