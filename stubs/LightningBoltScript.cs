// Small replacement for the Lightning Bolt asset's script (outside code): while not in manual mode it
// lays, each frame, a jagged path from its own position to EndObject's. Drawing it is the renderer's part.
using UnityEngine;

namespace DigitalRuby.LightningBolt {
	public class LightningBoltScript : MonoBehaviour {
		public GameObject EndObject;
		public bool ManualMode = true;
		public Vector3[] path;

		void Update () {
			if (ManualMode || EndObject == null)
				return;
			Vector3 start = transform.position, end = EndObject.transform.position;
			path = new Vector3[8];
			for (int i = 0; i < path.Length; i++)
				path[i] = start + (end - start) * (i / 7f) + (i % 7 == 0 ? new Vector3 () : new Vector3 (Random.Range (-5f, 5f), Random.Range (-5f, 5f), 0));
		}
	}
}
