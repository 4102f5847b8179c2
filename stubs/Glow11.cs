// Stand-in for the Glow11 glow effect (not the effect itself): a camera component that keeps its
// settings; no renderer is rebuilt, so nothing is drawn.
using UnityEngine;

namespace Glow11 {
	public class Settings {
		public int iterations = 1;
		public float boostStrength = 1f;
	}

	public class Glow11 : MonoBehaviour {
		public Settings settings = new Settings();
	}
}
