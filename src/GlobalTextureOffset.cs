/*
 * Scrolls the renderer material's main texture offset by speed units per second. Each axis is
 * wrapped back into the 0 to 1 range.
 */
using UnityEngine;

public class GlobalTextureOffset : MonoBehaviour
{
	public Vector2 speed = new Vector2();
	float uv_speed = 0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		renderer.material.mainTextureOffset += new Vector2(Time.deltaTime * speed.x, Time.deltaTime * speed.y);

		// An overshoot is dropped, not carried over. An x of 1.02 becomes 0, and an x of -0.01
		// becomes 1; the y axis behaves the same way.
		if (renderer.material.mainTextureOffset.x > 1f) {
			renderer.material.mainTextureOffset = new Vector2(0f, renderer.material.mainTextureOffset.y);
		} else if (renderer.material.mainTextureOffset.x < 0f) {
			renderer.material.mainTextureOffset = new Vector2(1f, renderer.material.mainTextureOffset.y);
		}

		if (renderer.material.mainTextureOffset.y > 1f) {
			renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x, 0f);
		} else if (renderer.material.mainTextureOffset.y < 0f) {
			renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x, 1f);
		}
	}
}
