// Stand-in for Unity Ads' ShowOptions: the callback a shown ad reports to.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}
}
