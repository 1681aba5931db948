/*
 * Each frame, the camera eases toward a point dist behind and height above targetTr, covering
 * Time.deltaTime * dampTrace of the remaining gap, then looks at the target.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour {

	public Transform targetTr;
	private Transform tr;

	public float dist = 10.0f;
	public float height = 3.0f;
	public float dampTrace = 20.0f;

    Vector3 _a;
	void Start () {
		tr = GetComponent<Transform>();
	}
	void LateUpdate () {
		tr.position = Vector3.Lerp(tr.position, targetTr.position - (targetTr.forward * dist) + (Vector3.up * height), Time.deltaTime * dampTrace);
		tr.LookAt(targetTr.position);
	}
}
