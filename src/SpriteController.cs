using UnityEngine;

/// <summary>
/// Shows card num on this object's sprite.
/// </summary>
public class SpriteController : MonoBehaviour {
	public void ChangeNum (int num) {
		GetComponent<UISprite> ().spriteName = "card_" + num;
	}
}
