// Stand-in for the NGUI scroll-list extension's cUIScrollListBase: the base of a row's component (MailInfo, QuestInfo ...).
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
}
