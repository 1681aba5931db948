using UnityEngine;
using System.Collections;

/// <summary>
/// One thrown monster of the pets' attack (GameManager.pocketAttackThrow, used in turn): Shoot
/// flies it from where it stands to the pets' target and there deals the pets' damage, throwNum 1
/// a basic monster's, 20 a boss monster's (GameManager.PetAttackDamageAction).
/// </summary>
public class PocketBallThrow : MonoBehaviour
{
	public int throwNum = 1;
	[SerializeField] float flyTime = 0.3f;

	Vector3 homePos;
	bool homeSet;

	public void Shoot()
	{
		if (!homeSet)
		{
			homePos = transform.localPosition;
			homeSet = true;
		}
		StartCoroutine(Throw(throwNum));
	}

	IEnumerator Throw(int num)
	{
		transform.localPosition = homePos;
		Vector3 from = transform.position;
		Vector3 to = GameManager.gm.PocketballTarget().position;
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime / flyTime;
			transform.position = Vector3.Lerp(from, to, t);
			yield return null;
		}
		GameManager.gm.PetAttackDamageAction(num);
		transform.localPosition = homePos;
	}
}
