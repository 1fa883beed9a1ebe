/*
 * Shows a bonus text and forwards a click to the parent's GiftSystem_pre OnClickFL. BagInfo must
 * set the parent first.
 */
using UnityEngine;

public class FLFriendInfo_pre : MonoBehaviour
{
		public UILabel bonus ;
		private GameObject father ;
	public void BagInfo(string tmpBonus  , GameObject tmpFather)
	{	
		bonus.text = tmpBonus ;
		father = tmpFather ;
	}
	
	private void OnClickButton()
	{
		father.GetComponent<GiftSystem_pre>().OnClickFL();
	}
}
