using UnityEngine;

public class Selected : MonoBehaviour {

	GameObject stageselect;
	string number;

	void Awake() {
		this.stageselect = GameObject.Find("StageSelect");
		// An object named "StageSelect3" yields "3", which is sent to GameStart.
		this.number = this.gameObject.name.Replace("StageSelect", string.Empty);
	}

	void OnSelect(bool input) {
		if (input) {
			Debug.Log("Select--->" + this.number);
			// DontRequireReceiver avoids an error when no GameStart handler exists.
			this.stageselect.SendMessage("GameStart", this.number, SendMessageOptions.DontRequireReceiver);
		}
	}
}
