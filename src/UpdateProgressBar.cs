using UnityEngine;

/// <summary>
/// One of the five timed bars under the attack buttons (GameManager.updateProgBar): 0 the speed
/// item, 1 the first skill's cooldown, 2 the x2 item, 3 the second skill's cooldown, 4 the x5 item.
/// GameManager sets mTime to start it; it counts down on game time, drawing uProgressBar and
/// label_uProgTimeTxt of its number, and when it runs out (or is set to 0 while running) it calls
/// GameManager's ending of that bar (ProgressBarSpeedUp, ProgressBarKangTa, ProgressBarX2,
/// ProgressBarGirgi, ProgressBarX5). An item bar that runs out with its auto use on
/// (GameInfoValue.AutoSkillAtSpdUp, AutoSkillAtPwrX2, AutoSkillAtPwrX5) uses its item again instead
/// (AttackSpeedUp, ItemAttackX2, ItemAttackX5, which end it when too few potions are left).
/// </summary>
public class UpdateProgressBar : MonoBehaviour
{
	float time;
	float maxTime;
	bool running;
	int number = -1;

	public float mTime
	{
		get { return time; }
		set
		{
			time = value;
			maxTime = value;
			if (value > 0f)
			{
				running = true;
			}
		}
	}

	void Update()
	{
		if (!running)
		{
			return;
		}
		time -= Time.deltaTime;
		if (time <= 0f)
		{
			time = 0f;
			running = false;
			BarEnd(true);
			return;
		}

		int n = Number();
		// The item bars fill up to 1 as their time runs out, the skill bars empty to 0.
		float rate = time / maxTime;
		GameManager.gm.uProgressBar[n].value = (n % 2 == 0) ? 1f - rate : rate;
		GameManager.gm.label_uProgTimeTxt[n].text = ((int)System.Math.Ceiling(time)).ToString();
	}

	/// <summary>The rebirth stops the running items at once, whatever their auto use.</summary>
	public void RecoveryX2X5SpdUpStop()
	{
		if (running)
		{
			running = false;
			time = 0f;
			BarEnd(false);
		}
	}

	int Number()
	{
		if (number == -1)
		{
			number = System.Array.IndexOf(GameManager.gm.updateProgBar, this);
		}
		return number;
	}

	void BarEnd(bool auto)
	{
		GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
		switch (Number())
		{
		case 0:
			if (auto && info.AutoSkillAtSpdUp == 1)
			{
				GameManager.gm.AttackSpeedUp();
				break;
			}
			GameManager.gm.ProgressBarSpeedUp();
			break;
		case 1:
			GameManager.gm.ProgressBarKangTa();
			break;
		case 2:
			if (auto && info.AutoSkillAtPwrX2 == 1)
			{
				GameManager.gm.ItemAttackX2();
				break;
			}
			GameManager.gm.ProgressBarX2();
			break;
		case 3:
			GameManager.gm.ProgressBarGirgi();
			break;
		case 4:
			if (auto && info.AutoSkillAtPwrX5 == 1)
			{
				GameManager.gm.ItemAttackX5();
				break;
			}
			GameManager.gm.ProgressBarX5();
			break;
		}
	}
}
