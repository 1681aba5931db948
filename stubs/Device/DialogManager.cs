// Stand-in for the native dialog plugin's DialogManager: records the dialogs dismissed.
using System.Collections.Generic;

public class DialogManager
{
	public static readonly DialogManager Instance = new DialogManager();

	public readonly List<int> dismissed = new List<int>();

	public void DissmissDialog(int id)
	{
		dismissed.Add(id);
	}
}
