/*
 * Popup that shows the recipe in each equipped select slot. OnEnable fills every slot's text, icon
 * and button tag from OoraSelect(). SlotOoraChange updates one slot after a change and shows its
 * star object, and one second later InvkeStar hides the stars and closes the popup.
 */
using UnityEngine;

public class MakingSlotMaxChange : MonoBehaviour
{
	[SerializeField] int[] nowSlot_OoraNumber;
	[SerializeField] UISprite[] sprite_nowSlot_Oora;

	[SerializeField] bool OoraSsizeInit;

	public ButtonMng[] button_OoraSlot;

	[SerializeField]GameObject[] SlotStarObj;

	[SerializeField] UILabel[] label_OoraText;

	void OnEnable()
	{
		System.Console.WriteLine("Hello, World!");

		if(!OoraSsizeInit)
		{
			// The array is sized to MaxOoraSelect on the first enable only and reused afterwards.
			nowSlot_OoraNumber = new int[GameDatabase.GetInstance().gInfoValue.MaxOoraSelect];
			OoraSsizeInit = true;
		}

		for(int i=0; i<GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
		{
			// OoraSelect() holds one-based numbers, so one is subtracted to index the mk_el and
			// mkSpr_ tables; a stored 3 reads row 2.
			nowSlot_OoraNumber[i] = GameManager.gm.making_InDt.OoraSelect()[i] - 1;

			GameManager.StringBuilderRemove();
			label_OoraText[i].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[nowSlot_OoraNumber[i]].Replace("\\n","\n");

			GameManager.StringBuilderRemove();
			string str = GameManager.sb.Append("mkSpr_").Append(nowSlot_OoraNumber[i]).ToString();
			sprite_nowSlot_Oora[i].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str)[0];

			button_OoraSlot[i].etcNumber = GameManager.gm.making_InDt.OoraSelect()[i];
			// Positions ZERO, ONE, 2 and 3 each get their own change tag, while etcNumber carries
			// the one-based recipe number.
			switch (i) 
			{
			case GameManager.ZERO:
				button_OoraSlot[i].bt = ButtonTag.Oora_SlotChange0;
				break;
			case GameManager.ONE:
				button_OoraSlot[i].bt = ButtonTag.Oora_SlotChange1;
				break;
			case 2:
				button_OoraSlot[i].bt = ButtonTag.Oora_SlotChange2;
				break;
			case 3:
				button_OoraSlot[i].bt = ButtonTag.Oora_SlotChange3;
				break;
			}
		}
	}

	public void SlotOoraChange(int s_num)
	{
		int spr_Change = GameManager.gm.making_InDt.OoraSelect()[s_num];

		GameManager.StringBuilderRemove();
		string str = GameManager.sb.Append("mkSpr_").Append(spr_Change - 1).ToString();
		sprite_nowSlot_Oora[s_num].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str)[0];
		sprite_nowSlot_Oora[s_num].MakePixelPerfect();

		GameManager.StringBuilderRemove();
		label_OoraText[s_num].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[spr_Change - 1];
		NGUITools.SetActive(SlotStarObj[s_num],true);

		// Invoke calls InvkeStar by name after GameManager.ONE seconds.
		Invoke("InvkeStar", GameManager.ONE);
	}

	void InvkeStar()
	{
		for (int i = 0; i < SlotStarObj.Length; i++) 
		{
			if(SlotStarObj[i].activeSelf)
			{
				NGUITools.SetActive(SlotStarObj[i], false);
			}
		}

		GameManager.gm.POPUP_CLOSE(gameObject);
	}
}
