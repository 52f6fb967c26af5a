/*
 * Sprite animator driven by tk2dUITime rather than scaled game time, so it keeps animating while
 * paused.
 */
using UnityEngine;

/// <summary>
/// 画面効果に影響されないアニメーター
/// </summary>
[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
	
	public override void LateUpdate() {
		this.UpdateAnimation(tk2dUITime.deltaTime);
	}
}
