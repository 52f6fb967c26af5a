/*
 * Scrolls this renderer's material texture by speed units per second. The horizontal offset wraps
 * between -1 and 1 so the value never grows without bound.
 */
using UnityEngine;

//ループテクスチャー背景オフセット
public class LoopTextueOffset : MonoBehaviour 
{
	public Vector2 speed;
	private float uv_speed;

	void Start ()
	{
	
	}
	
	void Update()
	{
		renderer.material.mainTextureOffset += new Vector2(Time.deltaTime * speed.x, Time.deltaTime * speed.y);
		// With a repeating texture, a jump of two whole units can't be seen. The vertical offset
		// is not wrapped.
		if (renderer.material.mainTextureOffset.x >= 1.0f)
		{
			renderer.material.mainTextureOffset = new Vector2(-1.0f, renderer.material.mainTextureOffset.y);
		}
		else if (renderer.material.mainTextureOffset.x <= -1.0f)
		{
			renderer.material.mainTextureOffset = new Vector2(1.0f, renderer.material.mainTextureOffset.y);
		}
	}
}
