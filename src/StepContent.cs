/*
 * Displays one Step. Setting the Step property renames the object after the step, writes its text,
 * and applies the colours of its phase from PhaseConfigGroup. A negative Phase keeps the prefab
 * colours. Awake adds a topic icon at a fixed offset to the left.
 */
using UnityEngine;
using UnityEngine.UI;
public class StepContent : MonoBehaviour {
	public GameObject TopicIconPrefab;

	private Step _step;

	public Step Step {
		get { return _step; }
		set
		{
			_step = value;
			gameObject.name = _step.name;
			gameObject.GetComponentInChildren<Text> ().text = _step.StepText;
			// Phase is used as an index into PhaseList, so any non-negative value must be within
			// that list.
			if (_step.Phase >= 0) {
				PhaseConfig pc = PhaseConfigGroup.PhaseList [_step.Phase];
				gameObject.GetComponent<Image> ().color = pc.Colour;
				gameObject.GetComponentInChildren<Text> ().color = pc.TextColour;
			}
		}
	}
	void Awake () {
		GameObject icon = Instantiate (TopicIconPrefab, transform);
		icon.transform.localPosition = new Vector2(-520f, 0f);
	}
}
