/*
 * Only declares stage-scroll fields: a label, an index from 0, a count of 3 and a centering
 * reference.
 */
using UnityEngine;

public class ScrollStage : MonoBehaviour
{
	public UILabel stagename;
	private int nowstage = 0;
	private int stagecount = 3;
	UICenterOnChild center;
}
